/*
 * Pairs a protocol type, cast directly from the integer channel number, with the raw message bytes
 * received or sent on it.
 */
using SOLVEFEN.TimApi;
using System.Xml.Serialization;

namespace SOLVEFEN.TimApi.Comm
{
    public class GalteDexMsgData
    {
        public SOLVEFEN.TimApi.Comm.ProtocolTypes prot;
        public byte[] message;

        public GalteDexMsgData(int channel, byte[] data)
        {
            // The int is cast to the enum without any range check, so a channel number with no
            // matching member is kept as that bare number.
            this.prot = (SOLVEFEN.TimApi.Comm.ProtocolTypes)channel;
            this.message = data;
        }

    }
}
