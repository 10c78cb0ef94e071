/*
 * Models the configuration a terminal reports. Brand groups its card applications and currencies
 * with acquirer details; CurrencyItem pairs a currency code with a type; Application holds an AID
 * and a label; Hardware describes one hardware unit. Brand's fields are internal, so code inside
 * the assembly can fill them in place and rebuild the application list with ClearChilds and
 * AddTail. Outside callers see read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi
{
	// --------------------------------------------------------------------------------------
	//									GetConfiguration
	// --------------------------------------------------------------------------------------
	public class Brand 
	{

	    /// <summary>
	    /// The parameterless constructor creates an empty list here, while the other constructor
	    /// stores the caller's list as given, which may be null.
	    /// </summary>
	    private List<CurrencyItem> m_currencyList;

	    internal string m_brandName;

	    internal bool m_dccAvailable;

	    internal Constants.PaymentProtocol m_paymentProtocol;

	    internal int m_acqId;

	    internal DateTime? m_lastInitDate;

	    /// <summary>
	    /// Empties the list in place, so any list previously obtained through Applications also
	    /// becomes empty; it is the same object.
	    /// </summary>
	    internal void ClearChilds()
	    {
            childNodes.Clear();
	    }

	    /// <summary>
	    /// Appends at the end, keeping insertion order; duplicates are not checked.
	    /// </summary>
	    internal void AddTail(Application b)
	    {
		    childNodes.Add(b);
	    }
    	
	    /// <summary>
	    /// Returns the live internal list, not a copy, so callers can change the brand's
	    /// applications through it.
	    /// </summary>
	    public List<Application> Applications 
	    {
		    get
		    {
			    return childNodes;
		    }
	    }

	    public List<CurrencyItem> Currencies 
	    {
		    get
		    {
			    return m_currencyList;
		    }
	    }

	    public string BrandName 
	    {
		    get
		    {
			    return m_brandName;
		    }
	    }

	    public bool DccAvailable 
	    {
		    get
		    {
			    return m_dccAvailable;
		    }
	    }

	    public Constants.PaymentProtocol PaymentProtocol 
	    {
		    get
		    {
			    return m_paymentProtocol;
		    }
	    }

	    public int AcqId 
	    {
		    get
		    {
			    return m_acqId;
		    }
	    }

	    public DateTime? LastInitDate 
	    {
		    get
		    {
			    return m_lastInitDate;
		    }
	    }

	    /// <summary>
	    /// Initialised before either constructor body runs. The full constructor then replaces it
	    /// with the passed list, so ClearChilds and AddTail act on the caller's list and throw
	    /// NullReferenceException if that list was null.
	    /// </summary>
	    internal List<Application> childNodes = new List<Application>();

	    /// <summary>
	    /// Leaves name, acquirer id, protocol and last init date at their defaults (null, 0, enum
	    /// zero, null) for internal code to fill through the fields.
	    /// </summary>
	    public Brand()
        {
            m_currencyList = new List<CurrencyItem>();
        }

	    public Brand(string name, bool dccAvailable, Constants.PaymentProtocol paymentProtocol, int acqId, DateTime? lastInitDate, List<Application> applications, List<CurrencyItem> currencies)
        {
            this.m_brandName = name;
            this.m_dccAvailable = dccAvailable;
            this.m_paymentProtocol = paymentProtocol;
            this.m_acqId = acqId;
            this.m_lastInitDate = lastInitDate;
            this.childNodes = applications;
            this.m_currencyList = currencies;
	    }

		/// <summary>
		/// The name appears only when non-empty. DCC flag, protocol, last init date and both lists
		/// are always written, with a null date appearing as empty text. The acquirer id is not
		/// included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder("Brand(");
			if (!string.IsNullOrEmpty(m_brandName))
			{
                b.Append("m_brandName=" + m_brandName);
			}
			b.Append(" dccAvailable=");
			b.Append(m_dccAvailable);
			b.Append(" paymentProtocol=");
			b.Append(m_paymentProtocol);
			b.Append(" lastInitDate=");
			b.Append(m_lastInitDate);
			b.Append(" applications=");
			b.Append(childNodes);
			b.Append("currencyList=");
			b.Append(m_currencyList);
			b.Append(")");
			return b.ToString();
		}
	}

    public class CurrencyItem 
	{
	    private string m_currency;
	    private CurrencyType m_currencyType;

	    public CurrencyItem(string currency, CurrencyType currencyType)
	    {
		    m_currency = currency;
		    m_currencyType = currencyType;
	    }

	    public string Currency 
	    {
		    get
		    {
			    return m_currency;
		    }
		    set
		    {
			    this.m_currency = value;
		    }
	    }

	    public CurrencyType CurrencyType 
	    {
		    get
		    {
			    return m_currencyType;
		    }
		    set
		    {
			    this.m_currencyType = value;
		    }
	    }

		/// <summary>
		/// Omits the currency text when it is null or empty, but always writes the type.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder("CurrencyItem(");
			if (!string.IsNullOrEmpty(m_currency))
			{
                b.Append("currency=" + m_currency);
			}
			b.Append("currencyType=");
			b.Append(m_currencyType);
			b.Append(")");
			return b.ToString();
		}
	}

    public class Application 
	{
	    private string m_aid;
	    private string m_label;

	    public string Aid 
	    {
		    get
		    {
			    return m_aid;
		    }
	    }

	    public string ApplicationLabel 
	    {
		    get
		    {
			    return m_label;
		    }
	    }

	    /// <summary>
	    /// Both values are stored as given and cannot change afterward, since there are no setters.
	    /// </summary>
	    public Application(string aid, string label)
	    {
		    m_aid = aid;
		    m_label = label;
	    }

		/// <summary>
		/// Each part is written only when non-empty, so an application with neither value prints as
		/// "Application()".
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder("Application(");
			if (!string.IsNullOrEmpty(m_aid))
			{
                b.Append("aid=" + m_aid);
			}
			if (!string.IsNullOrEmpty(m_label))
			{
                b.Append(" ApplicationLabel=" + m_label);
			}
			b.Append(")");
			return b.ToString();
		}
	}

    /// <summary>
    /// The fields are internal, so code inside the assembly may overwrite them after construction
    /// even though the public properties are read-only.
    /// </summary>
    public class Hardware 
	{
	    internal HardwareType m_hardwareType;

	    internal string m_serialNumber;

	    internal DateTime m_productionDate;

	    internal string m_productVersion;

	    internal string m_firmwareVersion;

	    internal SecurityStatus m_securityStatus;

	    internal DateTime m_lastCleaningDate;

	    public Hardware(HardwareType hardwareType, string serialNumber, DateTime productionDate,
                        string productVersion, string firmwareVersion, SecurityStatus securityStatus,
                        DateTime lastCleaningDate)
	    {
		    m_hardwareType = hardwareType;
		    m_serialNumber = serialNumber;
		    m_productionDate = productionDate;
		    m_productVersion = productVersion;
		    m_firmwareVersion = firmwareVersion;
		    m_securityStatus = securityStatus;
		    m_lastCleaningDate = lastCleaningDate;
	    }

	    public HardwareType HardwareType 
	    {
		    get
		    {
			    return m_hardwareType;
		    }
	    }

	    public string SerialNumber 
	    {
		    get
		    {
			    return m_serialNumber;
		    }
	    }

	    public DateTime ProductionDate 
	    {
		    get
		    {
			    return m_productionDate;
		    }
	    }

	    public string ProductVersion 
	    {
		    get
		    {
			    return m_productVersion;
		    }
	    }

	    public string FirmwareVersion 
	    {
		    get
		    {
			    return m_firmwareVersion;
		    }
	    }

	    public SecurityStatus SecurityStatus 
	    {
		    get
		    {
			    return m_securityStatus;
		    }
	    }

	    public DateTime LastCleaningDate 
	    {
		    get
		    {
			    return m_lastCleaningDate;
		    }
	    }

		/// <summary>
		/// Type, production date and last cleaning date are always written. Serial number, product
		/// version and firmware version appear only when non-empty, and the security status only
		/// when it differs from SecurityStatus.Unknown. Dates use the current culture's default
		/// DateTime text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder("Hardware(");
			b.Append(" HardwareType=" + m_hardwareType);
			if (m_serialNumber != null && m_serialNumber.Length > 0)
			{
                b.Append(" SerialNumber=" + m_serialNumber);
			}
			b.Append(" ProductionDate=" + m_productionDate);
			if (m_productVersion != null && m_productVersion.Length > 0)
			{
                b.Append(" ProductVersion=" + m_productVersion);
			}
			if (m_firmwareVersion != null && m_firmwareVersion.Length > 0)
			{
                b.Append(" FirmwareVersion=" + m_firmwareVersion);
			}
			if (m_securityStatus != SecurityStatus.Unknown)
			{
				b.Append(" SecurityStatus=" + m_securityStatus);
			}
			b.Append(" LastCleaningDate=" + m_lastCleaningDate);
			b.Append(")");
			return b.ToString();
		}
	}
}
