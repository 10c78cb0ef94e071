/*
 * Carries a timeout type and an optional extra-time count and maps them to the attributes of a
 * galtedex:TimeoutData element. Attributes are read only when present and written only when the
 * field is non-null, so an attribute missing on input stays missing after a round trip. The copy
 * constructor gives an independent copy, since both fields are a string and a nullable value type.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public  class TimeoutData 
		: Container
    {
        //--------------------------------------------------------------------
        //  data members
        //--------------------------------------------------------------------
        private string m_TimeoutType;
        private Nullable<Int64> m_ExtraTime = null;

        //--------------------------------------------------------------------
        //  c'tors
        //--------------------------------------------------------------------
        public TimeoutData(): base()
        {
        }
        public TimeoutData(TimeoutData value): base( value )
        {
            m_TimeoutType = value.m_TimeoutType;
			m_ExtraTime   = value.m_ExtraTime;
        }
        public TimeoutData(XmlNode node): base()
        {
			if (xmlHasAttribute(node, "TimeoutType")) {
	            m_TimeoutType = xmlGetAttribute(node, "TimeoutType");
			}
			if (xmlHasAttribute(node, "ExtraTime")) {
				// An empty ExtraTime attribute becomes 0, not null. A non-numeric value makes
				// Convert.ToInt64 throw FormatException, and a value outside the Int64 range makes
				// it throw OverflowException.
				m_ExtraTime = ((xmlGetAttribute(node,"ExtraTime").Length>0) 
					? Convert.ToInt64(xmlGetAttribute(node,"ExtraTime")) : 0);
            }
        }

        //--------------------------------------------------------------------
        //  data members' properties
        //--------------------------------------------------------------------
        public string TimeoutType
        {
            get
            {
                return m_TimeoutType;
            }
            set
            {
                m_TimeoutType = value;
			}
        }
        public Nullable<Int64> ExtraTime
        {
            get
            {
                return m_ExtraTime;
            }
            set
            {
                m_ExtraTime = value;
			}
        }

        //--------------------------------------------------------------------
        //  methods
        //--------------------------------------------------------------------
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:TimeoutData");

			if (m_TimeoutType != null) {
				xmlSetAttribute (node, "TimeoutType", m_TimeoutType);
			}
			if (m_ExtraTime != null) {
				// Written with Int64.ToString, so 30 becomes "30". An attribute that was parsed
				// from an empty string comes back out as "0".
				xmlSetAttribute (node, "ExtraTime", m_ExtraTime.Value.ToString());
			}

            return node;
        }

    }
}
