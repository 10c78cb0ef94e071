using System.Collections.Generic;
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// Counters
	/// </summary>
	public class Counters : Container
	{
		/// <summary>
		/// Null means the attribute was absent. toXmlNode then omits it rather than writing an
		/// empty value.
		/// </summary>
		private string m_CounterType = null;
		private long? m_ActSeqCounter = null;
		private long? m_PeriodSeqCounter = null;
		private List<Counter> m_Counter = new List<Counter>();

		/// <summary>
		/// Constructor
		/// </summary>
		public Counters() {

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public Counters(Counters value)  : base(value)  {

			// Copy primitives.
			this.m_CounterType = value.m_CounterType;
			this.m_ActSeqCounter = value.m_ActSeqCounter;
			this.m_PeriodSeqCounter = value.m_PeriodSeqCounter;
			// Each Counter is copied through its own copy constructor, so the two lists share no
			// entries.
			foreach(Counter m_CounterOne in value.m_Counter) {
				this.m_Counter.Add(new Counter(m_CounterOne));
			}

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public Counters(XmlNode node) {

			// Read attributes
			if (this.xmlHasAttribute(node, "CounterType")) {
				this.m_CounterType = this.xmlGetAttribute(node, "CounterType");
			}
			if (this.xmlHasAttribute(node, "ActSeqCounter")) {
				string actSeqCounter = this.xmlGetAttribute(node, "ActSeqCounter");
				// An empty attribute reads as 0 rather than null, so it serialises back as "0".
				// Non-numeric text makes Convert.ToInt64 throw FormatException, and out-of-range
				// digits throw OverflowException.
				this.m_ActSeqCounter = actSeqCounter.Length > 0 ? System.Convert.ToInt64(actSeqCounter) : 0L;
			}
			if (this.xmlHasAttribute(node, "PeriodSeqCounter")) {
				string periodSeqCounter = this.xmlGetAttribute(node, "PeriodSeqCounter");
				// Same rule as ActSeqCounter: empty becomes 0, and bad text throws.
				this.m_PeriodSeqCounter = periodSeqCounter.Length > 0 ? System.Convert.ToInt64(periodSeqCounter) : 0L;
			}

			// Read child containers
			foreach(XmlNode childNode in this.xmlGetChildren(node, "galtedex:Counter")) {
				this.m_Counter.Add(new Counter(childNode));
			}

		}

		#region Properties
		/// <summary>
		/// CounterType
		/// </summary>
		public string CounterType {
			get { return this.m_CounterType; }
			set { this.m_CounterType = value; }
		}

		/// <summary>
		/// ActSeqCounter
		/// </summary>
		public long? ActSeqCounter
		{
			get { return this.m_ActSeqCounter; }
			set { this.m_ActSeqCounter = value; }
		}

		/// <summary>
		/// PeriodSeqCounter
		/// </summary>
		public long? PeriodSeqCounter
		{
			get { return this.m_PeriodSeqCounter; }
			set { this.m_PeriodSeqCounter = value; }
		}

		/// <summary>
		/// Counter
		/// </summary>
		public List<Counter> Counter {
			// Returns the live backing list; changes made through it are serialised.
			get { return this.m_Counter; }
		}

		#endregion

		/// <summary>
		/// Serialize the object into an XmlNode representation.
		/// </summary>
		/// <returns>Contents of this object as an XmlNode</returns>
		public override XmlNode toXmlNode() {

			// Build node
			XmlNode node = new XmlNode("galtedex:Counters");
			// Add attributes
			if (this.m_CounterType != null) {
				this.xmlSetAttribute(node, "CounterType", this.m_CounterType);
			}
			if (this.m_ActSeqCounter.HasValue) {
				this.xmlSetAttribute(node, "ActSeqCounter", this.m_ActSeqCounter.Value.ToString());
			}
			if (this.m_PeriodSeqCounter.HasValue) {
				this.xmlSetAttribute(node, "PeriodSeqCounter", this.m_PeriodSeqCounter.Value.ToString());
			}

			// Add child containers
			foreach(Counter m_CounterOne in this.m_Counter) {
				this.xmlAddChild(node, "galtedex:Counter", m_CounterOne);
			}

			return node;

		}
	}
}
