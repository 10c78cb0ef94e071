/*
 * Base for protocol messages that adds header accessors returning null by default; concrete
 * responses override them to expose their function group, function and sequence number.
 */
namespace SOLVEFEN.TimApi.Protocol {
  public abstract class Message: Container {

    // -------------------------------------------------------------------------

    public Message() {}

    public Message(Message message): base(message) {}

    // -------------------------------------------------------------------------

    public virtual string getFunctionGroup() {
      return null;
    }

    public virtual string getFunction() {
      return null;
    }

    public virtual long? getSequenceNumber() {
      return null;
    }

  } // class Message

} // namespace SOLVEFEN.TimApi.Protocol
