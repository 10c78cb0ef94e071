namespace SOLVEFEN.TimApi {
    using System;
    using System.Text;

    /// <summary>
    /// This class is used to store the PpInfo data.
    /// </summary>
    public class PpInfo {
        /// <summary>
        /// Every value is set once by the constructor and is only read afterwards.
        /// </summary>
        private SOLVEFEN.TimApi.Constants.PaymentProtocol paymentProtocol;

        /// <summary>
        /// Null means the value was not supplied, and ToString then leaves it out.
        /// </summary>
        private System.Nullable<long> ppEp2TransSeqCntOrig;

        private System.Nullable<long> ppEp2AuthReslt;

        private string ppEp2AuthRespC;

        /// <summary>
        /// Constructor for the PpInfo object.
        /// </summary>
        /// <param name="paymentProtocol">The payment protocol in use.</param>
        /// <param name="ppEp2TransSeqCntOrig">Payment Protocol EP2 TransSeqCntOrig. Optional value</param>
        /// <param name="ppEp2AuthReslt">The AuthReslt value.</param>
        /// <param name="ppEp2AuthRespC">The AuthRespC value.</param>
        public PpInfo(SOLVEFEN.TimApi.Constants.PaymentProtocol paymentProtocol, System.Nullable<long> ppEp2TransSeqCntOrig, System.Nullable<long> ppEp2AuthReslt, string ppEp2AuthRespC) {
            this.paymentProtocol = paymentProtocol;
            this.ppEp2TransSeqCntOrig = ppEp2TransSeqCntOrig;
            this.ppEp2AuthReslt = ppEp2AuthReslt;
            this.ppEp2AuthRespC = ppEp2AuthRespC;
        }

        /// <summary>
        /// The payment protocol in use.
        /// </summary>
        public SOLVEFEN.TimApi.Constants.PaymentProtocol PaymentProtocol {
            get {
                return paymentProtocol;
            }}

        /// <summary>
        /// Payment Protocol EP2 TransSeqCntOrig. Optional value
        /// </summary>
        public System.Nullable<long> PpEp2TransSeqCntOrig {
            get {
                return ppEp2TransSeqCntOrig;
            }}

        /// <summary>
        /// The AuthReslt value.
        /// </summary>
        public System.Nullable<long> PpEp2AuthReslt {
            get {
                return ppEp2AuthReslt;
            }}

        /// <summary>
        /// The AuthRespC value.
        /// </summary>
        public string PpEp2AuthRespC {
            get {
                return ppEp2AuthRespC;
            }}

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            // Only the first field is written without a leading space. With protocol Unknown and
            // only ppEp2AuthReslt set to 5, the result is "PpInfo( ppEp2AuthReslt=5)".
            StringBuilder b = new StringBuilder("PpInfo(");
            
            // Unknown is treated as unset and not printed.
            if (paymentProtocol != SOLVEFEN.TimApi.Constants.PaymentProtocol.Unknown) {
                b.Append("paymentProtocol=");
                b.Append(paymentProtocol);
            }

            if (ppEp2TransSeqCntOrig.HasValue) {
                b.Append(" ppEp2TransSeqCntOrig=");
                b.Append(ppEp2TransSeqCntOrig);
            }

            if (ppEp2AuthReslt.HasValue) {
                b.Append(" ppEp2AuthReslt=");
                b.Append(ppEp2AuthReslt);
            }
            
            // Only null is skipped. An empty string still prints "ppEp2AuthRespC=" with nothing
            // after it.
            if (ppEp2AuthRespC != null) {
                b.Append(" ppEp2AuthRespC=");
                b.Append(ppEp2AuthRespC);
            }
            
            b.Append(")"); 
            return b.ToString();
        }
    }
}
