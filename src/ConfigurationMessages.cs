/*
 * Holds two mutable data holders for terminal set-up. EcrInfo describes a client system by a type
 * value plus optional text fields, and ConfigData pairs receipt header lines with a language code.
 * Neither class validates input: every field is set directly through the properties or the
 * constructor. Each ToString builds a one-line diagnostic text that leaves out empty text fields.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using SOLVEFEN.TimApi.Constants;

/// <summary> 
/// Contains information about the set-up of the payment terminal
/// as it is needed for transaction processing on a host with a client application. 
/// </summary>

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// Every text field starts as null and stays so until its setter runs. m_ecrInfoType keeps the
    /// enum default, the member with value zero, until it is set.
    /// </summary>
    public class EcrInfo
	{
        private EcrInfoType m_ecrInfoType;
        private string m_ecrInfoName = null;
        private string m_ecrInfoManufacturerName = null;
        private string m_ecrInfoVers = null;
        private string m_ecrInfoSerialNumber = null;
        private string m_ecrInfoArchitecture = null;
	    private string m_remoteIp = null;
	    private string m_integratorSolution = null;

        public EcrInfoType EcrInfoType
		{
			get
			{
                return m_ecrInfoType;
			}
			set
			{
                m_ecrInfoType = value;
			}
		}

        public string EcrInfoName
		{
			get
			{
                return m_ecrInfoName;
			}
			set
			{
                m_ecrInfoName = value;
			}
		}

        public string EcrInfoManufacturerName
		{
			get
			{
                return m_ecrInfoManufacturerName;
			}
			set
			{
                m_ecrInfoManufacturerName = value;
			}
		}

        public string EcrInfoVers
		{
			get
			{
                return m_ecrInfoVers;
			}
			set
			{
                m_ecrInfoVers = value;
			}
		}

        public string EcrInfoSerialNumber
		{
			get
			{
                return m_ecrInfoSerialNumber;
			}
			set
			{
                m_ecrInfoSerialNumber = value;
			}
		}

        public string EcrInfoArchitecture
		{
			get
			{
                return m_ecrInfoArchitecture;
			}
			set
			{
                m_ecrInfoArchitecture = value;
			}
		}

	    public string IntegratorSolution 
	    {
		    get
		    {
			    return m_integratorSolution;
		    }
		    set
		    {
			    this.m_integratorSolution = value;
		    }
	    }

        public string RemoteIp
	    {
		    get
		    {
                return m_remoteIp;
		    }
		    set
		    {
                this.m_remoteIp = value;
		    }
	    }

        /// <summary>
        /// Starts with "EcrInfo(" and always writes the type value right after the literal
        /// ecrInfoType. It then adds a space-prefixed name=value pair for each text field that is
        /// neither null nor empty. With only the type set, the result is just the type part closed
        /// by ")".
        /// </summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder("EcrInfo(");
            b.Append("ecrInfoType");
            b.Append(m_ecrInfoType);
            if (!string.IsNullOrEmpty(m_ecrInfoName))
            {
                b.Append(" m_ecrInfoName=" + m_ecrInfoName);
            }
            if (!string.IsNullOrEmpty(m_ecrInfoManufacturerName))
            {
                b.Append(" ecrInfoManufacturerName=" + m_ecrInfoManufacturerName);
            }
            if (!string.IsNullOrEmpty(m_ecrInfoVers))
            {
                b.Append(" ecrInfoVers=" + m_ecrInfoVers);
            }
            if (!string.IsNullOrEmpty(m_ecrInfoSerialNumber))
            {
                b.Append(" ecrInfoSerialNumber=" + m_ecrInfoSerialNumber);
            }
            if (!string.IsNullOrEmpty(m_ecrInfoArchitecture))
            {
                b.Append(" ecrInfoArchitecture=" + m_ecrInfoArchitecture);
            }
            if (!string.IsNullOrEmpty(m_integratorSolution))
            {
                b.Append(" integratorSolution=" + m_integratorSolution);
            }
            if (!string.IsNullOrEmpty(m_remoteIp))
            {
                b.Append(" remoteIp=" + m_remoteIp);
            }
            b.Append(")");
            return b.ToString();
        }
	}

    /// <summary>
    /// The constructor stores the caller's list reference as given, so later changes to that list
    /// show through ReceiptHeader. A null list is accepted.
    /// </summary>
    public class ConfigData 
	{
	    private List<string> m_receiptHeader;
        private string m_language;

	    public ConfigData(List<string> receiptHeader, string language)
	    {
		    this.m_receiptHeader = receiptHeader;
		    this.m_language = language;
	    }

	    public string Language 
	    {
		    get
		    {
			    return m_language;
		    }
		    set
		    {
			    this.m_language = value;
		    }
	    }

	    public List<string> ReceiptHeader 
	    {
		    get
		    {
			    return m_receiptHeader;
		    }
		    set
		    {
			    this.m_receiptHeader = value;
		    }
	    }

        /// <summary>
        /// The language is written only when non-empty. The receipt header is always appended right
        /// after it, through the list object's own ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder("ConfigData(");
            if (!string.IsNullOrEmpty(m_language))
            {
                b.Append("language=" + m_language);
            }
            b.Append("receiptHeader=");
            b.Append(m_receiptHeader);
            b.Append(")");
            return b.ToString();
        }
	}
}
