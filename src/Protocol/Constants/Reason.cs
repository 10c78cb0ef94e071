/*
 * Translates three enumerations from SOLVEFEN.TimApi.Constants (Reason, BrandMode and
 * BrandBarBrand) to and from the strings used on the protocol, with one static class per
 * enumeration. Each class holds a forward and a reverse dictionary, filled once in its static
 * constructor before first use. Each class offers a strict convert pair and a lenient
 * convertIfValid for incoming strings. The two dictionaries of a class must stay exact mirror
 * images: a pair added to only one of them lets a value convert one way but not back.
 */
using System.Collections.Generic;
namespace SOLVEFEN.TimApi.Protocol.Constants
{
  /// <summary>
  /// Maps Reason values such as Ok, Timeout or CodeNok; here every protocol string is spelled
  /// exactly like its enum member.
  /// </summary>
  public static class Reason
  {
    /// <summary>
    /// Enum-to-string table used by convert(Reason); it is filled only by the static constructor,
    /// which the runtime runs once before any member of the class is used.
    /// </summary>
    static Dictionary<SOLVEFEN.TimApi.Constants.Reason, string> timApi2Protocol;
    /// <summary>
    /// String-to-enum table; it uses the default string comparer, which is ordinal and
    /// case-sensitive, so "ok" does not match "Ok".
    /// </summary>
    static Dictionary<string ,SOLVEFEN.TimApi.Constants.Reason> protocol2TimApi ;
    /// <summary>
    /// Strict lookup: any value without an entry throws KeyNotFoundException, and that includes
    /// Unknown, which neither table contains.
    /// </summary>
    public static string convert(SOLVEFEN.TimApi.Constants.Reason value)
    {
      return timApi2Protocol[value];
    }

    /// <summary>
    /// Strict reverse lookup: an unlisted string throws KeyNotFoundException and a null string
    /// throws ArgumentNullException; use convertIfValid for input that may hold other values.
    /// </summary>
    public static SOLVEFEN.TimApi.Constants.Reason convert(string value)
    {
      return protocol2TimApi[value];
    }

    /// <summary>
    /// Converts an existing string to the correspondig value. If none exists, the value Unknown will be returned.
    /// </summary>
    /// <param name="value">The string value.</param>
    /// <returns>Enumeration value of type Reason</returns>
    public static SOLVEFEN.TimApi.Constants.Reason convertIfValid(string value)
    {
      // Looks the key up twice, once to test and once to read; an unmatched string such as
      // "Cancel" yields Unknown, but a null string still throws ArgumentNullException from
      // ContainsKey.
      return protocol2TimApi.ContainsKey(value)?protocol2TimApi[value]:SOLVEFEN.TimApi.Constants.Reason.Unknown;
    }

    /// <summary>
    /// If any Add here threw, for instance on a duplicated key, the class would fail to initialize
    /// and every later access would throw TypeInitializationException.
    /// </summary>
    static Reason()
    {
      timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.Reason, string>();
      protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.Reason>();

      // Eight pairs. A new member added here but not to the reverse list below would convert to
      // its string, while convertIfValid would return Unknown for that string.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.Ok, "Ok");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.Corr, "Corr");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.Stop, "Stop");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.CardReader, "CardReader");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.AutoConfirm, "AutoConfirm");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.Timeout, "Timeout");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.CodeOk, "CodeOk");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Reason.CodeNok, "CodeNok");

      // Reverse entries, one per forward entry above, with strings spelled identically to the
      // forward list.
      protocol2TimApi.Add("Ok", SOLVEFEN.TimApi.Constants.Reason.Ok);
      protocol2TimApi.Add("Corr", SOLVEFEN.TimApi.Constants.Reason.Corr);
      protocol2TimApi.Add("Stop", SOLVEFEN.TimApi.Constants.Reason.Stop);
      protocol2TimApi.Add("CardReader", SOLVEFEN.TimApi.Constants.Reason.CardReader);
      protocol2TimApi.Add("AutoConfirm", SOLVEFEN.TimApi.Constants.Reason.AutoConfirm);
      protocol2TimApi.Add("Timeout", SOLVEFEN.TimApi.Constants.Reason.Timeout);
      protocol2TimApi.Add("CodeOk", SOLVEFEN.TimApi.Constants.Reason.CodeOk);
      protocol2TimApi.Add("CodeNok", SOLVEFEN.TimApi.Constants.Reason.CodeNok);
     }

  }

  /// <summary>
  /// Maps the three BrandMode values All, Selected and Off; Unknown again has no entry in either
  /// table and only comes back from convertIfValid.
  /// </summary>
  public static class BrandMode
  {
    static Dictionary<SOLVEFEN.TimApi.Constants.BrandMode, string> timApi2Protocol;
    static Dictionary<string ,SOLVEFEN.TimApi.Constants.BrandMode> protocol2TimApi ;
    /// <summary>
    /// Throws KeyNotFoundException for Unknown or any other unlisted member.
    /// </summary>
    public static string convert(SOLVEFEN.TimApi.Constants.BrandMode value)
    {
      return timApi2Protocol[value];
    }

    /// <summary>
    /// Throws KeyNotFoundException on any unlisted string, including a differently cased one such
    /// as "all".
    /// </summary>
    public static SOLVEFEN.TimApi.Constants.BrandMode convert(string value)
    {
      return protocol2TimApi[value];
    }

    /// <summary>
    /// Converts an existing string to the correspondig value. If none exists, the value Unknown will be returned.
    /// </summary>
    /// <param name="value">The string value.</param>
    /// <returns>Enumeration value of type BrandMode</returns>
    public static SOLVEFEN.TimApi.Constants.BrandMode convertIfValid(string value)
    {
      // Falls back to Unknown for any string other than exactly All, Selected or Off.
      return protocol2TimApi.ContainsKey(value)?protocol2TimApi[value]:SOLVEFEN.TimApi.Constants.BrandMode.Unknown;
    }

    /// <summary>
    /// Fills both tables with the same three pairs, once forward and once reversed.
    /// </summary>
    static BrandMode()
    {
      timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.BrandMode, string>();
      protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.BrandMode>();

      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandMode.All, "All");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandMode.Selected, "Selected");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandMode.Off, "Off");

      protocol2TimApi.Add("All", SOLVEFEN.TimApi.Constants.BrandMode.All);
      protocol2TimApi.Add("Selected", SOLVEFEN.TimApi.Constants.BrandMode.Selected);
      protocol2TimApi.Add("Off", SOLVEFEN.TimApi.Constants.BrandMode.Off);
     }

  }

  /// <summary>
  /// Maps card and payment brand values. Unlike the other two classes, several protocol strings
  /// here differ from the enum member names, so Enum.ToString or Enum.Parse could not stand in for
  /// these tables.
  /// </summary>
  public static class BrandBarBrand
  {
    static Dictionary<SOLVEFEN.TimApi.Constants.BrandBarBrand, string> timApi2Protocol;
    static Dictionary<string ,SOLVEFEN.TimApi.Constants.BrandBarBrand> protocol2TimApi ;
    /// <summary>
    /// Throws KeyNotFoundException for Unknown, which has no entry.
    /// </summary>
    public static string convert(SOLVEFEN.TimApi.Constants.BrandBarBrand value)
    {
      return timApi2Protocol[value];
    }

    /// <summary>
    /// Needs the exact protocol spelling: "CUP" yields Cup, while "Cup" throws.
    /// </summary>
    public static SOLVEFEN.TimApi.Constants.BrandBarBrand convert(string value)
    {
      return protocol2TimApi[value];
    }

    /// <summary>
    /// Converts an existing string to the correspondig value. If none exists, the value Unknown will be returned.
    /// </summary>
    /// <param name="value">The string value.</param>
    /// <returns>Enumeration value of type BrandBarBrand</returns>
    public static SOLVEFEN.TimApi.Constants.BrandBarBrand convertIfValid(string value)
    {
      // An unlisted or differently spelled brand string, such as "Salt" without its period, yields
      // Unknown.
      return protocol2TimApi.ContainsKey(value)?protocol2TimApi[value]:SOLVEFEN.TimApi.Constants.BrandBarBrand.Unknown;
    }

    static BrandBarBrand()
    {
      timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.BrandBarBrand, string>();
      protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.BrandBarBrand>();

      // Thirty-one pairs; this list and the reverse list below must be kept in step.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Amex, "Amex");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Bonuscard, "Bonuscard");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Cash, "Cash");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Conforama, "Conforama");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.CoopMobile, "CoopMobile");
      // The protocol string is all capitals while the enum member is Cup.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Cup, "CUP");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Diners, "Diners");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.DinerClub, "DinerClub");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Jcb, "Jcb");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Lebara, "Lebara");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.LycaMobile, "LycaMobile");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Maestro, "Maestro");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.MasterCard, "MasterCard");
      // Members MbudgetMc and Mcard map to the differently cased strings "MBudgetMc" and "MCard".
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.MbudgetMc, "MBudgetMc");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Mcard, "MCard");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.MediaMarkt, "MediaMarkt");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.MyOne, "MyOne");
      // The protocol string carries a trailing period, so "Salt" alone does not match it.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Salt, "Salt.");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Pharmacard, "Pharmacard");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Phonecard, "Phonecard");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.PostCard, "PostCard");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.PowerCard, "PowerCard");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Reka, "Reka");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Sunrise, "Sunrise");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.SupercardPlus, "SupercardPlus");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Swisscom, "Swisscom");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Visa, "Visa");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.VisaElectron, "VisaElectron");
      // Vpay maps to "VPay" with a capital P.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Vpay, "VPay");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.WirCard, "WirCard");
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.BrandBarBrand.Yallo, "Yallo");

      // Reverse entries must reuse the exact strings of the forward list, including "CUP",
      // "MBudgetMc", "MCard", "Salt." and "VPay".
      protocol2TimApi.Add("Amex", SOLVEFEN.TimApi.Constants.BrandBarBrand.Amex);
      protocol2TimApi.Add("Bonuscard", SOLVEFEN.TimApi.Constants.BrandBarBrand.Bonuscard);
      protocol2TimApi.Add("Cash", SOLVEFEN.TimApi.Constants.BrandBarBrand.Cash);
      protocol2TimApi.Add("Conforama", SOLVEFEN.TimApi.Constants.BrandBarBrand.Conforama);
      protocol2TimApi.Add("CoopMobile", SOLVEFEN.TimApi.Constants.BrandBarBrand.CoopMobile);
      protocol2TimApi.Add("CUP", SOLVEFEN.TimApi.Constants.BrandBarBrand.Cup);
      protocol2TimApi.Add("Diners", SOLVEFEN.TimApi.Constants.BrandBarBrand.Diners);
      protocol2TimApi.Add("DinerClub", SOLVEFEN.TimApi.Constants.BrandBarBrand.DinerClub);
      protocol2TimApi.Add("Jcb", SOLVEFEN.TimApi.Constants.BrandBarBrand.Jcb);
      protocol2TimApi.Add("Lebara", SOLVEFEN.TimApi.Constants.BrandBarBrand.Lebara);
      protocol2TimApi.Add("LycaMobile", SOLVEFEN.TimApi.Constants.BrandBarBrand.LycaMobile);
      protocol2TimApi.Add("Maestro", SOLVEFEN.TimApi.Constants.BrandBarBrand.Maestro);
      protocol2TimApi.Add("MasterCard", SOLVEFEN.TimApi.Constants.BrandBarBrand.MasterCard);
      protocol2TimApi.Add("MBudgetMc", SOLVEFEN.TimApi.Constants.BrandBarBrand.MbudgetMc);
      protocol2TimApi.Add("MCard", SOLVEFEN.TimApi.Constants.BrandBarBrand.Mcard);
      protocol2TimApi.Add("MediaMarkt", SOLVEFEN.TimApi.Constants.BrandBarBrand.MediaMarkt);
      protocol2TimApi.Add("MyOne", SOLVEFEN.TimApi.Constants.BrandBarBrand.MyOne);
      protocol2TimApi.Add("Salt.", SOLVEFEN.TimApi.Constants.BrandBarBrand.Salt);
      protocol2TimApi.Add("Pharmacard", SOLVEFEN.TimApi.Constants.BrandBarBrand.Pharmacard);
      protocol2TimApi.Add("Phonecard", SOLVEFEN.TimApi.Constants.BrandBarBrand.Phonecard);
      protocol2TimApi.Add("PostCard", SOLVEFEN.TimApi.Constants.BrandBarBrand.PostCard);
      protocol2TimApi.Add("PowerCard", SOLVEFEN.TimApi.Constants.BrandBarBrand.PowerCard);
      protocol2TimApi.Add("Reka", SOLVEFEN.TimApi.Constants.BrandBarBrand.Reka);
      protocol2TimApi.Add("Sunrise", SOLVEFEN.TimApi.Constants.BrandBarBrand.Sunrise);
      protocol2TimApi.Add("SupercardPlus", SOLVEFEN.TimApi.Constants.BrandBarBrand.SupercardPlus);
      protocol2TimApi.Add("Swisscom", SOLVEFEN.TimApi.Constants.BrandBarBrand.Swisscom);
      protocol2TimApi.Add("Visa", SOLVEFEN.TimApi.Constants.BrandBarBrand.Visa);
      protocol2TimApi.Add("VisaElectron", SOLVEFEN.TimApi.Constants.BrandBarBrand.VisaElectron);
      protocol2TimApi.Add("VPay", SOLVEFEN.TimApi.Constants.BrandBarBrand.Vpay);
      protocol2TimApi.Add("WirCard", SOLVEFEN.TimApi.Constants.BrandBarBrand.WirCard);
      protocol2TimApi.Add("Yallo", SOLVEFEN.TimApi.Constants.BrandBarBrand.Yallo);
     }

  }

}
