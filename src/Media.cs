using System.Text;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi
{
	/// <summary>
	/// Caller-supplied data for a transaction. DccAllowed and PartialApprovalAllowed are kept as
	/// 0/1 ints behind bool properties.
	/// </summary>
	public class TransactionData 
	{

	    internal int m_ecrSeqCounter = 0;

	    /// <summary>
	    /// The initializer sets 1, but the parameterless constructor resets it to 0, so a new
	    /// TransactionData reports DccAllowed as false.
	    /// </summary>
	    internal int m_dccAllowed = 1;

	    internal int m_partialApprovalAllowed = 0;

	    internal System.DateTime m_trxOriginalDate;

	    internal string m_transRef;

	    private string m_transSeq;

	    internal bool m_tipAllowed = false;

	    private string cardRef = null;

	    private long acqId = 0L;

	    private string acqTransRef = null;

	    private string trmTransRef = null;

	    private string phoneAuthCode = null;

	    /// <summary>
	    /// This runs after the field initializers, so its assignments win. A new instance has DCC,
	    /// partial approval and tip off, counter and AcqId at 0, every reference null, and
	    /// TrxOriginalDate at DateTime.MinValue.
	    /// </summary>
	    public TransactionData()
        {
            m_dccAllowed = 0;
            m_ecrSeqCounter = 0;
	    }

	    /// <summary>
	    /// Field-by-field copy. Every field is a string, number, bool or DateTime, so the copy
	    /// shares no mutable state with the source. A null argument throws NullReferenceException
	    /// on the first access.
	    /// </summary>
	    public TransactionData(TransactionData data)
	    {
		    m_dccAllowed = data.m_dccAllowed;
		    m_trxOriginalDate = data.m_trxOriginalDate;
		    m_ecrSeqCounter = data.m_ecrSeqCounter;
		    m_transRef = data.m_transRef;
		    m_transSeq = data.m_transSeq;
		    m_partialApprovalAllowed = data.m_partialApprovalAllowed;
		    m_trxOriginalDate = data.m_trxOriginalDate;
		    cardRef = data.cardRef;
		    acqId = data.acqId;
		    acqTransRef = data.acqTransRef;
		    trmTransRef = data.trmTransRef;
		    m_tipAllowed = data.m_tipAllowed;
		    phoneAuthCode = data.phoneAuthCode;
	    }

	    public int EcrSeqCounter
	    {			
            get 
		    {
			    return m_ecrSeqCounter;
		    }
		    set 
		    {
			    m_ecrSeqCounter = value;
		    }
	    }

	    /// <summary>
	    /// Reads true only when the stored int is exactly 1, so any other value written to the
	    /// internal field reads as false. The setter itself writes only 1 or 0.
	    /// </summary>
	    public bool DccAllowed
	    {			
            get 
		    {
                return m_dccAllowed == 1;
		    }
		    set 
		    {
			    if (value) {
				    m_dccAllowed = 1;
			    } 
			    else 
			    {
				    m_dccAllowed = 0;
			    }
		    }
	    }

	    /// <summary>
	    /// Uses the same 0/1 mapping as DccAllowed. It starts at 0, so partial approval is off
	    /// unless set.
	    /// </summary>
	    public bool PartialApprovalAllowed
	    {			
            get 
		    {
			    return m_partialApprovalAllowed == 1;
		    }
		    set 
		    {
			    if (value) 
			    {
				    m_partialApprovalAllowed = 1;
			    } else 
			    {
				    m_partialApprovalAllowed = 0;
			    }
		    }
	    }

	    public System.DateTime TrxOriginalDate
	    {			
            get 
		    {
			    return m_trxOriginalDate;
		    }
		    set 
		    {
			    m_trxOriginalDate = value;
		    }
	    }

	    public string TransRef
	    {			
            get 
		    {
			    return m_transRef;
		    }
		    set 
		    {
			    m_transRef = value;
		    }
	    }

	    public string TransSeq
	    {			
            get 
		    {
			    return m_transSeq;
		    }
		    set 
		    {
			    m_transSeq = value;
		    }
	    }

	    public bool TipAllowed
	    {			
            get 
		    {
			    return m_tipAllowed;
		    }
		    set 
		    {
			    m_tipAllowed = value;
		    }
	    }

	    public string CardRef 
	    {
		    get
		    {
			    return cardRef;
		    }
		    set
		    {
			    this.cardRef = value;
		    }
	    }

	    public long AcqId 
	    {
		    get
		    {
			    return acqId;
		    }
		    set
		    {
			    this.acqId = value;
		    }
	    }

	    public string AcqTransRef 
	    {
		    get
		    {
			    return acqTransRef;
		    }
		    set
		    {
			    this.acqTransRef = value;
		    }
	    }

	    public string TrmTransRef 
	    {
		    get
		    {
			    return trmTransRef;
		    }
		    set
		    {
			    this.trmTransRef = value;
		    }
	    }

	    public string PhoneAuthCode 
	    {
		    get
		    {
			    return phoneAuthCode;
		    }
		    set
		    {
			    this.phoneAuthCode = value;
		    }
	    }

		/// <summary>
		/// dccAllowed prints as the raw 0 or 1. The date uses the current culture's "G" pattern, so
		/// the text differs between locales. A null or empty transRef or transSeq is left out.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder("TransactionData(");
			b.Append("dccAllowed=");
			b.Append(m_dccAllowed);
			b.Append(" trxOriginalDate=");
			b.Append(m_trxOriginalDate.ToString("G"));
			if (!string.IsNullOrEmpty(m_transRef))
			{
                b.Append(" transRef=" + m_transRef);
			}
			if (!string.IsNullOrEmpty(m_transSeq))
			{
                b.Append(" transSeq=" + m_transSeq);
			}
			b.Append(" tipAllowed=");
			b.Append(m_tipAllowed);
			b.Append(")");
			return b.ToString();
		}
	}

	/// <summary>
	/// Result details of a processed transaction. The constructor is internal, so instances come
	/// only from this assembly. After construction only TransSeq, SignatureInformation, TrmTransRef
	/// and AcqTransRef can change.
	/// </summary>
	public class TransactionInformation 
	{

	    internal Constants.PosEntryMode m_posEntryMode;

	    internal Constants.Cvm m_cvm;

	    internal Constants.MerchantAction m_merchantAction;

	    internal string m_authCode;

	    internal System.DateTime m_timeStamp;

	    internal string m_transRef;

	    internal string m_transSeq;

	    internal int m_acqId;

	    private SignatureInformation signatureInformation;

	    private string trmTransRef;

	    private string acqTransRef;

	    internal TransactionInformation(Constants.PosEntryMode posEntryMode, Constants.Cvm cvm, Constants.MerchantAction merchantAction, string authCode,
				    System.DateTime timeStamp, string transRef, string transSeq, int acqId, SignatureInformation signatureInformation, string trmTransRef, string acqTransRef) {
		    this.m_posEntryMode = posEntryMode;
		    this.m_cvm = cvm;
		    this.m_merchantAction = merchantAction;
		    this.m_authCode = authCode;
		    this.m_timeStamp = timeStamp;
		    this.m_transRef = transRef;
		    this.m_transSeq = transSeq;
		    this.m_acqId = acqId;
		    this.signatureInformation = signatureInformation;
		    this.trmTransRef = trmTransRef;
		    this.acqTransRef = acqTransRef;
	    }

	    /// <summary>
	    ///  </summary>
	    /// <returns> posEntyMode
	    ///  @since 0.9 </returns>
	    public Constants.PosEntryMode PosEntryMode
	    {			
		    get 
		    {
			    return m_posEntryMode;
		    }
	    }

	    /// <summary> </summary>
	    /// <returns> cvm </returns>
	    public Constants.Cvm Cvm
	    {			
		    get 
		    {
			    return m_cvm;
		    }
	    }

	    /// <summary>
	    ///  </summary>
	    /// <returns> merchantAction
	    ///  @since 0.9 </returns>
	    public Constants.MerchantAction MerchantAction
	    {			
		    get 
		    {
			    return m_merchantAction;
		    }
	    }

	    /// <summary>
	    ///  </summary>
	    /// <returns> authCode
	    ///  @since 0.9 </returns>
	    public string AuthCode
	    {			
		    get 
		    {
			    return m_authCode;
		    }
	    }

	    /// <summary>
	    ///  </summary>
	    /// <returns> timestamp
	    ///  @since 0.9 </returns>
	    public System.DateTime TimeStamp
	    {			
		    get 
		    {
			    return m_timeStamp;
		    }
	    }

	    /// <summary>
	    ///  </summary>
	    /// <returns> transref
	    ///  @since 0.9 </returns>
	    public string TransRef
	    {
		    get
		    {
			    return m_transRef;
		    }
	    }

	    /// <summary>
	    ///  </summary>
	    /// <returns> transSeq
	    ///  @since 0.9 </returns>
	    public string TransSeq
	    {			
		    get 
		    {
			    return m_transSeq;
		    }
		    set
		    {
			    m_transSeq = value;
		    }
	    }

	    /// <summary>
	    ///  </summary>
	    /// <returns> Acquirer-ID
	    ///  @since 1.2 </returns>
	    public int AcqId
	    {			
		    get 
		    {
			    return m_acqId;
		    }
	    }

	    /// <summary>
	    /// Retrieves information object indicating Retrieves weather a signature is necessary or not.
	    /// </summary>
	    /// <returns> returns true if signature is requested.
	    ///  @since 0.9 </returns>
	    public bool NeedsSignature()
	    {
		    // Only PinSignature and Signature yield true. Every other Cvm value yields false,
		    // including any value added to the enum later.
		    switch (m_cvm)
		    {
			    case Constants.Cvm.PinSignature:
			    case Constants.Cvm.Signature:
				    return true;
			    default:
				    return false;
		    }
	    }

        public SignatureInformation SignatureInformation
        {
            get
            {
                return signatureInformation;
            }
            set
            {
                this.signatureInformation = value;
            }
        }

        public string TrmTransRef
        {
            get
            {
                return trmTransRef;
            }
            set
            {
                this.trmTransRef = value;
            }
        }

        public string AcqTransRef
        {
            get
            {
                return acqTransRef;
            }
            set
            {
                this.acqTransRef = value;
            }
        }

		/// <summary>
		/// AuthCode and TransRef are skipped only when null, so an empty string still prints its
		/// label. The three enum values are always printed.
		/// </summary>
		public override string ToString()
		{
            StringBuilder b = new StringBuilder("GalteDexTransactionInformation(");
            b.Append("PosEntryMode=");
            b.Append(m_posEntryMode);
            b.Append(" Cvm=");
            b.Append(m_cvm);
			b.Append(" MerchantAction=");
            b.Append(m_merchantAction);
			if (m_authCode != null)
			{
                b.Append(" AuthCode=" + m_authCode);
			}
			if (m_transRef != null)
			{
                b.Append(" TransRef=" + m_transRef);
			}
			b.Append(")");
			return b.ToString();
		}
	}

    /// <summary>
    /// Class that represents a basket item.
    /// </summary>
    public class BasketItem
	{
	    /// <summary>
	    /// Defaults are zero amounts in CHF, a quantity of one whole piece, empty IDs, and a null
	    /// discount and description. Each field is reachable both through an internal get/set pair
	    /// and through a public property.
	    /// </summary>
	    private long authResult;
	    private string itemId = "";
	    private string loyaltyId = "";
	    private Amount amount = new Amount(0L, "CHF");
	    private Amount amountTotal = new Amount(0L, "CHF");
	    /// <summary>
	    /// Left null, so an item has no discount until one is assigned.
	    /// </summary>
	    private AmountDiscount amountDiscount;    // no default
	    private Amount amountTax = new Amount(0L, "CHF");
	    /// <summary>
	    /// One piece: quantity 1 with exponent 0 gives 1 × 10^0 = 1, and the empty type means no
	    /// physical unit.
	    /// </summary>
	    private ItemQuantity itemQuantity = new ItemQuantity(1, 0, "");
	    private long loyaltyAuthResult;
	    private string prodDescription;
 
	    public BasketItem()
	    {
	    }
 
	    /// <summary>
	    /// Copy constructor.
	    /// </summary>
	    /// <param name="copy"> the item to copy. </param>
	    public BasketItem(BasketItem copy)
	    {
            // References are copied, not the objects. ItemQuantity is a class, so both items share
            // one instance, and setting Quantity through one item changes the other.
            this.authResult = copy.authResult;
		    this.itemId = copy.itemId;
		    this.loyaltyId = copy.loyaltyId;
		    this.amount = copy.amount;
            this.amountTotal = copy.amountTotal;
            this.amountDiscount = copy.amountDiscount;
            this.amountTax = copy.amountTax;
            this.itemQuantity = copy.itemQuantity;
            this.loyaltyAuthResult = copy.loyaltyAuthResult;
            this.prodDescription = copy.prodDescription;
	    }
 
	    /// <summary>
	    /// Returns the auth result number for this item. This value is returned in the AuthResult field
	    /// when TIM transactions with an item list are processed in TIM. </summary>
	    /// <returns> the auth result number. </returns>
	    internal long getAuthResult()
	    {
		    return authResult;
	    }
 
	    internal void setAuthResult(long authResult)
	    {
		    this.authResult = authResult;
	    }
 
	    /// <summary>
	    /// Returns the item ID for this item. Normally, a client can provide a unique ID
	    /// for each basket item in the transaction. If there is no such ID, the client may set the item ID to an empty string.
	    /// 
	    /// <para>If the item ID is missing and TipAllowed is set to true on
	    /// TIM, TIM will automatically add a TIP item to the basket at the time a transaction is communicated back
	    /// to the client. The artificial item's ID will be SOLVEFEN_TIP.
	    /// </para>
	    /// </summary>
	    /// <returns> the item ID. </returns>
	    internal string getItemId()
	    {
		    return itemId;
	    }
 
	    internal void setItemId(string itemId)
	    {
		    // Null throws ArgumentException here. An empty string is the accepted way to give no
		    // ID.
		    if (itemId == null)
		    {
			    throw new System.ArgumentException();
		    }
		    this.itemId = itemId;
	    }
 
	    /// <summary>
	    /// Returns the loyalty ident (external reference number) that was extracted from the loyalty card,
	    /// e.g. membership number. In case a product is only to bed charged from the client's loyalty balance,
	    /// TIM will need this identifier information. This field must be empty if the amount of the
	    /// basket item is not to be charged against the client's loyalty balance.
	    /// </summary>
	    /// <returns> the loyalty ident. </returns>
	    internal string getLoyaltyId()
	    {
		    return loyaltyId;
	    }
 
	    /// <summary>
	    /// Sets the loyalty ident for the item. </summary>
	    /// <seealso cref= #getLoyaltyId() </seealso>
	    internal void setLoyaltyId(string loyaltyId)
	    {
		    // Null throws ArgumentException. An empty string is the value for an item that is not
		    // charged to loyalty.
		    if (loyaltyId == null)
		    {
			    throw new System.ArgumentException();
		    }
		    this.loyaltyId = loyaltyId;
	    }
 
 
	    /// <summary>
	    /// Returns the (base unit price) amount for this item.
	    /// </summary>
	    /// <returns> the amount. </returns>
	    internal Amount getAmount()
	    {
		    return amount;
	    }
 
	    internal void setAmount(Amount amount)
	    {
		    this.amount = amount;
	    }
 
 
	    /// <summary>
	    /// (optional): Returns the total amount for this item. This amount is the unit price multiplied by the item
	    /// quantity (if there is no quantity, so no total amount) and with the TAX/VAT already included
	    /// in it. If the total amount is given, this implicitly means that the TIM has learned
	    /// beforehand, whether or not the client has already included TAX/VAT in his unit price.
	    /// </summary>
	    /// <returns> the total amount, may be null in case there is no total amount. </returns>
	    internal Amount getAmountTotal()
	    {
		    return amountTotal;
	    }
 
	    internal void setAmountTotal(Amount amountTotal)
	    {
		    this.amountTotal = amountTotal;
	    }
 
	    /// <summary>
	    /// Returns the (optional) amount discount for this item.
	    /// </summary>
	    /// <returns> the amount discount, may be null in case there is no amount discount. </returns>
	    internal AmountDiscount getAmountDiscount()
	    {
		    return amountDiscount;
	    }
 
	    internal void setAmountDiscount(AmountDiscount amountDiscount)
	    {
		    this.amountDiscount = amountDiscount;
	    }
 
	    /// <summary>
	    /// Returns the tax (VAT) amount for this item.
	    /// </summary>
	    /// <returns> the tax amount. </returns>
	    internal Amount getAmountTax()
	    {
		    return amountTax;
	    }
 
	    internal void setAmountTax(Amount amountTax)
	    {
		    this.amountTax = amountTax;
	    }
 
 
	    /// <summary>
	    /// (optional): Returns the quantity for the item. In case there is no quantity, method returns null.
	    /// </summary>
	    /// <returns> the quantity, may be null in case there is no quantity. </returns>
	    internal ItemQuantity getItemQuantity()
	    {
		    return itemQuantity;
	    }
 
	    internal void setItemQuantity(ItemQuantity itemQuantity)
	    {
		    this.itemQuantity = itemQuantity;
	    }
 
	    /// <summary>
	    /// Returns the authResult that has been returned from the loyalty system.
	    /// </summary>
	    /// <returns> the authResult. </returns>
	    internal long getLoyaltyAuthResult()
	    {
		    return loyaltyAuthResult;
	    }
 
	    /// <summary>
	    /// Sets the authResult.
	    /// </summary>
	    /// <param name="loyaltyAuthResult"> the authResult. </param>
	    internal void setLoyaltyAuthResult(long loyaltyAuthResult)
	    {
		    this.loyaltyAuthResult = loyaltyAuthResult;
	    }
 
	    /// <summary>
	    /// Returns the product description. This value is returned in
	    /// the bot:ProdDescription field by the TIM when basket items are processed.
	    /// </summary>
	    /// <returns> the product description. </returns>
	    internal string getProdDescription()
	    {
		    return prodDescription;
	    }
 
	    /// <summary>
	    /// Sets the product description.
	    /// </summary>
	    /// <seealso cref= #getProdDescription() </seealso>
	    internal void setProdDescription(string prodDescription)
	    {
		    this.prodDescription = prodDescription;
	    }

	    /// <summary>
	    /// Every field is printed between quotes, even when empty. A null discount or description
	    /// shows just the two quotes, because StringBuilder appends nothing for null.
	    /// </summary>
	    public override string ToString()
	    {
		    StringBuilder b = new StringBuilder();
		    b.Append("BasketItem");
		    b.Append("(");
		    b.Append("authResult='");
		    b.Append(authResult);
		    b.Append('\'');
		    b.Append(" itemId='");
		    b.Append(itemId);
		    b.Append('\'');
		    b.Append(" loyaltyId='");
		    b.Append(loyaltyId);
		    b.Append('\'');
		    b.Append(" amount='");
		    b.Append(amount);
		    b.Append('\'');
		    b.Append(" amountTotal='");
		    b.Append(amountTotal);
		    b.Append('\'');
		    b.Append(" amountDiscount='");
		    b.Append(amountDiscount);
		    b.Append('\'');
		    b.Append(" amountTax='");
		    b.Append(amountTax);
		    b.Append('\'');
		    b.Append(" itemQuantity='");
		    b.Append(itemQuantity);
		    b.Append('\'');
		    b.Append(" loyaltyAuthResult='");
		    b.Append(loyaltyAuthResult);
		    b.Append('\'');
		    b.Append(" prodDescription='");
		    b.Append(prodDescription);
		    b.Append('\'');
		    b.Append(")");
		    return b.ToString();
	    }

    	
	    public long AuthResult 
	    {
		    get
		    {
			    return authResult;
		    }
		    set
		    {
			    this.authResult = value;
		    }
	    }

    	
	    public string ItemId 
	    {
		    get
		    {
			    return itemId;
		    }
		    set
		    {
			    this.itemId = value;
		    }
	    }

    	
	    public string LoyaltyId 
	    {
		    get
		    {
			    return loyaltyId;
		    }
		    set
		    {
			    this.loyaltyId = value;
		    }
	    }

    	
	    public Amount Amount 
	    {
		    get
		    {
			    return amount;
		    }
		    set
		    {
			    this.amount = value;
		    }
	    }

    	
	    public Amount AmountTotal 
	    {
		    get
		    {
			    return amountTotal;
		    }
		    set
		    {
			    this.amountTotal = value;
		    }
	    }

    	
	    public AmountDiscount AmountDiscount 
	    {
		    get
		    {
			    return amountDiscount;
		    }
		    set
		    {
			    this.amountDiscount = value;
		    }
	    }

    	
	    public Amount AmountTax 
	    {
		    get
		    {
			    return amountTax;
		    }
		    set
		    {
			    this.amountTax = value;
		    }
	    }

    	
	    public ItemQuantity ItemQuantity 
	    {
		    get
		    {
			    return itemQuantity;
		    }
		    set
		    {
			    this.itemQuantity = value;
		    }
	    }

    	
	    public long LoyaltyAuthResult 
	    {
		    get
		    {
			    return loyaltyAuthResult;
		    }
		    set
		    {
			    this.loyaltyAuthResult = value;
		    }
	    }

    	
	    public string ProdDescription 
	    {
		    get
		    {
			    return prodDescription;
		    }
		    set
		    {
			    this.prodDescription = value;
		    }
	    }

	} // class BasketItem

    /// <summary>
    /// Class that represents the quantity for an item.
    /// <para>If the quantity is not exactly equal to an integer number of pieces (because a cheese weighs 350 g),
    /// the real number (e.g., 0.35) has to be transformed into the two-digit factor with the appropriate exponent (e.g., 35, -2).
    /// The quantity type for this case has to contain "kg".</para>
    /// <para>In case that the quantity is more than one and you have to (for any reason) provide the unit price,
    /// it has to have the same exponent as the total amount.
    /// You have to make sure that this setting is correct when processing a transaction 
    /// (either by calculating with appropriate rounding correction of the unit price or simply by excluding unit price from transmission). 
    /// Otherwise DCC will not show the correct amounts for the sum of items if this sum is being used to show a DCC offer.
    /// </para>
    /// </summary>
    public class ItemQuantity
	{
	    /// <summary>
	    /// The real quantity is quantity × 10^exponent: 35 with -2 is 0.35, 1500 with -3 is 1.5,
	    /// and 3 with 0 is 3 pieces. Nothing is validated, so zero or negative values and a null
	    /// type are stored as given.
	    /// </summary>
	    private int quantity;
	    private int exponent;
	    private string quantityType;
 
	    /// <summary>
	    /// Creates a new instance of the itemQuantity without explicit unit price.
	    /// </summary>
	    /// <param name="quantity">
	    /// the quantity of the item. </param>
	    /// <param name="exponent">
	    /// the exponent of the quantity; that's the factor the quantity is multiplied with. </param>
	    /// <param name="quantityType">
	    /// the quantity type; identifier for the physical unit of the item; may be empty string. </param>
	    public ItemQuantity(int quantity, int exponent, string quantityType)
	    {
		    this.quantity = quantity;
		    this.exponent = exponent;
		    this.quantityType = quantityType;
	    }
 
	    /// <summary>
	    /// Returns the quantity of the item. </summary>
	    /// <returns> the quantity of the item. </returns>
	    internal int getQuantity()
	    {
		    return quantity;
	    }
 
	    /// <summary>
	    /// Returns the exponent of the quantity. </summary>
	    /// <returns> the exponent of the quantity; that it the factor that the quantity is multiplied with. </returns>
	    internal int getExponent()
	    {
		    return exponent;
	    }
 
	    /// <summary>
	    /// Returns the quatity type. </summary>
	    /// <returns> the quantity type, may be an empty string </returns>
	    internal string getQuantityType()
	    {
		    return quantityType;
	    }

    	
	    /// <summary>
	    /// Changing Quantity alone keeps the old scale. Setting 350 while Exponent stays -2 gives
	    /// 3.5, not 0.35.
	    /// </summary>
	    public int Quantity 
	    {
		    get
		    {
			    return quantity;
		    }
		    set
		    {
			    this.quantity = value;
		    }
	    }

    	
	    public int Exponent 
	    {
		    get
		    {
			    return exponent;
		    }
		    set
		    {
			    this.exponent = value;
		    }
	    }

    	
	    public string QuantityType 
	    {
		    get
		    {
			    return quantityType;
		    }
		    set
		    {
			    this.quantityType = value;
		    }
	    }

	} // class ItemQuantity
}
