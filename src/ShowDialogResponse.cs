/*
 * Carries a dialog's result as a reason value, the user's input text and card data, each
 * replaceable through its setter, and formats them for logging.
 */
using System;

namespace SOLVEFEN.TimApi
{
    public class ShowDialogResponse
    {

        private Constants.Reason reason;
        private string userInput;
        private CardData cardData;

        public ShowDialogResponse(Constants.Reason reason,
                    String userInput,
                    CardData cardData
                    )
        {
            this.reason = reason;
            this.userInput = userInput;
            this.cardData = cardData;
        }

        /// <summary>
        /// Append writes nothing for a null userInput or cardData, so absent values show as an
        /// empty field, e.g. "userInput= cardData=". The reason enum prints through its own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("ShowDialogResponse");
            builder.Append("(");
            builder.Append("reason=").Append(reason);
            builder.Append(" userInput=").Append(userInput);
            builder.Append(" cardData=").Append(cardData);
            builder.Append(")");
            return builder.ToString();
        }

        public Constants.Reason Reason
        {
            get { return reason; }
            set { this.reason = value; }
        }

        public String UserInput
        {
            get { return userInput; }
            set { this.userInput = value; }
        }

        public CardData CardData
        {
            get { return cardData; }
            set { this.cardData = value; }
        }

    }
}
