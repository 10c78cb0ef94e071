/*
 * Lists message encodings; an unset value defaults to protUndefined, the first member.
 */
namespace SOLVEFEN.TimApi.Comm {
	public enum ProtocolTypes {
		protUndefined,
		protGalteDexXML,
		protGalteDexShortXML,
		protGalteDexTLV
	}
}
