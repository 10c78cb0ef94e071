/*
 * Translates between the library's Guides enum and the protocol's integer bit mask, in which each
 * guide owns one distinct power-of-two bit. The static constructor fills two dictionaries, one for
 * each direction, before either convert overload can run. A list of guides is folded into one mask
 * by OR, and a mask is expanded back into a list by testing every bit listed in the table. The two
 * tables must be kept in step, because a guide added to only one of them would convert one way but
 * not back.
 */
using System.Collections.Generic;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class Guides
    {
        /// <summary>
        /// Enum-to-bit table: a guide that is not listed here makes convert(List) throw
        /// KeyNotFoundException from the dictionary indexer.
        /// </summary>
        private static Dictionary<SOLVEFEN.TimApi.Constants.Guides, int> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.Guides, int>();
        /// <summary>
        /// Bit-to-enum table read by convert(int): only keys listed here can come back out of a
        /// mask.
        /// </summary>
        private static Dictionary<int, SOLVEFEN.TimApi.Constants.Guides> protocol2TimApi = new Dictionary<int, SOLVEFEN.TimApi.Constants.Guides>();

        static Guides()
        {
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Retail, 0x00000001);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Unattended, 0x00000002);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.AdvancedRetail, 0x00000004);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Banking, 0x00000008);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Petrol, 0x00000010);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Dialog, 0x00000020);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Remote, 0x00000040);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Gastro, 0x00000080);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.Hospitality, 0x00000100);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.ValueAddedServices, 0x00000200);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Guides.AustrianUseCases, 0x00000400);


            protocol2TimApi.Add(0x00000001, SOLVEFEN.TimApi.Constants.Guides.Retail);
            protocol2TimApi.Add(0x00000002, SOLVEFEN.TimApi.Constants.Guides.Unattended);
            protocol2TimApi.Add(0x00000004, SOLVEFEN.TimApi.Constants.Guides.AdvancedRetail);
            protocol2TimApi.Add(0x00000008, SOLVEFEN.TimApi.Constants.Guides.Banking);
            protocol2TimApi.Add(0x00000010, SOLVEFEN.TimApi.Constants.Guides.Petrol);
            protocol2TimApi.Add(0x00000020, SOLVEFEN.TimApi.Constants.Guides.Dialog);
            protocol2TimApi.Add(0x00000040, SOLVEFEN.TimApi.Constants.Guides.Remote);
            protocol2TimApi.Add(0x00000080, SOLVEFEN.TimApi.Constants.Guides.Gastro);
            protocol2TimApi.Add(0x00000100, SOLVEFEN.TimApi.Constants.Guides.Hospitality);
            protocol2TimApi.Add(0x00000200, SOLVEFEN.TimApi.Constants.Guides.ValueAddedServices);
            protocol2TimApi.Add(0x00000400, SOLVEFEN.TimApi.Constants.Guides.AustrianUseCases);
        }

        /// <summary>
        /// Builds the mask by ORing in each guide's bit, so an empty list gives 0 and a duplicate
        /// guide changes nothing. Example: Retail and Banking give 0x01 | 0x08 = 0x09.
        /// </summary>
        static public int convert(List<SOLVEFEN.TimApi.Constants.Guides> value)
        {
            int protocolGuides = 0;
            foreach (SOLVEFEN.TimApi.Constants.Guides guide in value)
            {
                protocolGuides = protocolGuides | timApi2Protocol[guide];
            }
            return protocolGuides;
        }

        /// <summary>
        /// Adds a guide for every table bit that is set in value. Bits outside the table, such as
        /// 0x800, are ignored, and 0 yields an empty list. Example: 0x09 yields Retail and Banking.
        /// </summary>
        static public List<SOLVEFEN.TimApi.Constants.Guides> convert(int value)
        {
            List<SOLVEFEN.TimApi.Constants.Guides> guides = new List<SOLVEFEN.TimApi.Constants.Guides>();
            foreach (KeyValuePair<int, SOLVEFEN.TimApi.Constants.Guides> pair in protocol2TimApi)
            {
                if ((value & pair.Key) != 0)
                {
                    guides.Add(pair.Value);
                }
            }
            return guides;
        }
    }
}
