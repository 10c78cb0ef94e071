/*
 * Represents money as a whole number of minor units plus a currency code. The number of decimal
 * places, the exponent, comes from CurrencyFunctions.getExp for that currency, and a null currency
 * defaults to "CHF". Decimal constructors scale the input up by ten per decimal place and round
 * half away from zero. DecValue and ToString scale it back down. AmountDcc adds a rate and a
 * markup, each with its own exponent, and AmountDiscount adds a discount identifier. Both
 * subclasses fill the base's protected fields themselves after the protected parameterless base
 * constructor runs.
 */
using System;
using System.Text;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi
{
    public class Amount
    {
        /// <summary>
        /// m_value counts minor units, and m_exponent is the currency's number of decimal places.
        /// For example, 1250 with exponent 2 means 12.50.
        /// </summary>
        protected long m_value;
        protected string m_currency;
        protected int m_exponent;

        public long Value
        {
            get
            {
                return this.m_value;
            }
        }

        /// <summary>
        /// Divides by 10 once per decimal place. For example, 1250 with exponent 2 becomes 125 and
        /// then 12.5. With an exponent of 0 or less the loop does not run, and the raw value is
        /// returned.
        /// </summary>
        public decimal DecValue
        {
            get
            {
                decimal dec = this.m_value;
                for (int i = 1; i <= m_exponent; i++)
                {
                    dec = dec / 10;
                }
                return dec;
            }
        }

        public string Currency
        {
            get
            {
                return this.m_currency;
            }
        }

        public int Exponent
        {
            get
            {
                return this.m_exponent;
            }
        }

        /// <summary>
        /// Leaves value 0, currency null and exponent 0, so subclasses must set these fields
        /// themselves.
        /// </summary>
        protected Amount() { }


        /// <summary>
        /// class constructor
        /// </summary>
        public Amount(long value, string currency)
        {
            m_value = value;

            // Only null is replaced by "CHF". An empty string is kept as it is and passed to
            // getExp.
            if (currency == null)
            {
                m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            // The exponent is looked up after the null default is applied, so a null currency gets
            // the exponent for "CHF".
            m_exponent = CurrencyFunctions.getExp(m_currency);
        }

        /// <summary>
        /// class constructor
        /// </summary>
        public Amount(int value, string currency)
        {
            // Behaves the same as the long overload; the int widens to long without loss.
            m_value = value;

            if (currency == null)
            {
                m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            m_exponent = CurrencyFunctions.getExp(m_currency);
        }

        /// <summary>
        /// class constructor
        /// </summary>
        public Amount(decimal value, string currency)
        {
            // The currency and its exponent must be settled first, because the scaling below
            // depends on the exponent.
            if (currency == null)
            {
                m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            m_exponent = CurrencyFunctions.getExp(m_currency);

            // Multiplies by 10 once per decimal place, then rounds half away from zero. For
            // example, 12.345 with exponent 2 becomes 1234.5 and is stored as 1235, and -1234.5
            // becomes -1235. If the rounded result lies outside the long range, the
            // decimal-to-long cast throws OverflowException.
            decimal curvalue = value;

            for (int i = 1; i <= m_exponent; i++)
            {
                curvalue = curvalue * 10;
            }
            m_value = (long)Math.Round(curvalue, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override string ToString()
        {
            // Scales down the same way as DecValue. The "F" format with the exponent pads to that
            // many decimals, so 1250 with exponent 2 prints as "CHF 12.50". No format provider is
            // given, so the current culture chooses the decimal separator.
            decimal dec = this.m_value;
            for (int i = 1; i <= m_exponent; i++)
            {
                dec = dec / 10;
            }
            string ret = String.Format("{0} {1}", this.m_currency, dec.ToString("F" + this.m_exponent));
            return ret;
        }
    }


    /// <summary>
    /// Class AmountDcc
    /// </summary>
    public class AmountDcc : Amount
    {
        /// <summary>
        /// Rate and markup are integer mantissas with their own exponents, independent of the
        /// currency exponent. Being internal, these fields can be written directly by other code in
        /// the assembly.
        /// </summary>
        internal int m_rate;
        internal int m_rateExponent;
        internal int m_markup;
        internal int m_markupExponent;

        public int Rate
        {
            get
            {
                return m_rate;
            }
        }

        public int RateExponent
        {
            get
            {
                return m_rateExponent;
            }
        }

        public int Markup
        {
            get
            {
                return m_markup;
            }
        }

        public int MarkupExponent
        {
            get
            {
                return m_markupExponent;
            }
        }

        /// <summary>
        /// For example, rate 12345 with rateExponent 4 gives 1.2345. An exponent of 0 or less
        /// returns the rate unchanged.
        /// </summary>
        public decimal DecRate
        {
            get
            {
                decimal dec = this.m_rate;
                for (int i = 1; i <= m_rateExponent; i++)
                {
                    dec = dec / 10;
                }
                return dec;
            }
        }

        /// <summary>
        /// Scales the markup the same way as DecRate, using markupExponent.
        /// </summary>
        public decimal DecMarkup
        {
            get
            {
                decimal dec = this.m_markup;
                for (int i = 1; i <= m_markupExponent; i++)
                {
                    dec = dec / 10;
                }
                return dec;
            }
        }

        protected AmountDcc()
        {
        }

        /// <summary>
        /// class constructor
        /// </summary>
        internal AmountDcc(long value, string currency, int rate, int rateExponent, int markup, int markupExponent)
        {
            // Sets the base fields directly, with the same null-currency default as Amount. The
            // rate and markup values are stored as given, without any check.
            m_value = value;

            if (currency == null)
            {
                this.m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            m_exponent = CurrencyFunctions.getExp(m_currency);
            this.m_rate = rate;
            this.m_rateExponent = rateExponent;
            this.m_markup = markup;
            this.m_markupExponent = markupExponent;
        }
        /// <summary>
        /// class constructor
        /// </summary>
        internal AmountDcc(int value, string currency, int rate, int rateExponent, int markup, int markupExponent)
        {
            // Behaves the same as the long overload, with the int value widened to long.
            m_value = value;

            if (currency == null)
            {
                this.m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            m_exponent = CurrencyFunctions.getExp(m_currency);
            this.m_rate = rate;
            this.m_rateExponent = rateExponent;
            this.m_markup = markup;
            this.m_markupExponent = markupExponent;
        }

        /// <summary>
        /// class constructor
        /// </summary>
        internal AmountDcc(decimal value, string currency)
        {
            // Applies the same scaling and rounding as the Amount decimal constructor. Rate and
            // markup are all zero, so DecRate and DecMarkup return 0.
            if (currency == null)
            {
                this.m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            m_exponent = CurrencyFunctions.getExp(m_currency);

            decimal curvalue = value;

            for (int i = 1; i <= m_exponent; i++)
            {
                curvalue = curvalue * 10;
            }
            m_value = (long)Math.Round(curvalue, MidpointRounding.AwayFromZero);

            m_exponent = CurrencyFunctions.getExp(m_currency);
            this.m_rate = 0;
            this.m_rateExponent = 0;
            this.m_markup = 0;
            this.m_markupExponent = 0;
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override string ToString()
        {
            // The base text is followed by the labels with no separating spaces. A default-rate
            // amount therefore prints like AmountDcc(CHF
            // 12.50rate=0rateExponent=0markup=0markupExponent=0).
            StringBuilder sb = new StringBuilder();
            sb.Append("AmountDcc");
            sb.Append("(");
            sb.Append(base.ToString());
            sb.Append("rate=");
            sb.Append(this.m_rate);
            sb.Append("rateExponent="); 
            sb.Append(this.m_rateExponent);
            sb.Append("markup=");
            sb.Append(this.m_markup);
            sb.Append("markupExponent=");
            sb.Append(this.m_markupExponent);
            sb.Append(")");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Class AmountDiscount
    /// </summary>
    public class AmountDiscount : Amount
    {
        /// <summary>
        /// The discount identifier is stored as given and may be null.
        /// </summary>
        internal string m_discountId;

        public string DiscountId
        {
            get
            {
                return m_discountId;
            }
        }

        protected AmountDiscount()
        {
        }

        /// <summary>
        /// class constructor
        /// </summary>
        internal AmountDiscount(long value, string currency, string discountId)
        {
            // Sets the base fields directly, with the same "CHF" default for a null currency.
            m_value = value;

            if (currency == null)
            {
                this.m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            m_exponent = CurrencyFunctions.getExp(m_currency);
            this.m_discountId = discountId;
        }

        /// <summary>
        /// class constructor
        /// </summary>
        internal AmountDiscount(decimal value, string currency, string discountId)
        {
            // Uses the same scale-by-ten and round-half-away-from-zero steps as the Amount decimal
            // constructor, so 2.005 with exponent 2 becomes 201.
            if (currency == null)
            {
                this.m_currency = "CHF";
            }
            else
            {
                this.m_currency = currency;
            }

            m_exponent = CurrencyFunctions.getExp(m_currency);

            decimal curvalue = value;

            for (int i = 1; i <= m_exponent; i++)
            {
                curvalue = curvalue * 10;
            }
            m_value = (long)Math.Round(curvalue, MidpointRounding.AwayFromZero);

            m_exponent = CurrencyFunctions.getExp(m_currency);
            this.m_discountId = discountId;
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override string ToString()
        {
            // The discount id is appended right after the base text with no space. A null id
            // appends nothing after the label.
            StringBuilder sb = new StringBuilder();
            sb.Append("AmountDiscount");
            sb.Append("(");
            sb.Append(base.ToString());
            sb.Append("discountId=");
            sb.Append(this.m_discountId);
            sb.Append(")");
            return sb.ToString();
        }

    }
}
