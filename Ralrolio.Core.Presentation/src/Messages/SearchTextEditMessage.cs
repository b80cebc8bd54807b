/*
 * Bundles a search filter string with the SearchTextEdit that produced it and that control's
 * SearchTextEditType into one message object.
 */
using Ralrolio.Core.Presentation.Views.Controls;

namespace Ralrolio.Core.Presentation.Messages
{
    public class SearchTextEditMessage
    {
        public string FiltroBusqueda { get; set; }
        public SearchTextEdit Sender { get; set; }
        public SearchTextEditType SearchTextEditType { get; set; }

        /// <summary>
        /// Leaves every property at its default; FiltroBusqueda and Sender stay null.
        /// </summary>
        public SearchTextEditMessage() { }

        /// <summary>
        /// Parameters come in the order sender, type, filter, so callers pass the filter text last.
        /// </summary>
        public SearchTextEditMessage(SearchTextEdit sender, SearchTextEditType textEditBuscarType, string filtroBusqueda)
        {
            FiltroBusqueda = filtroBusqueda;
            Sender = sender;
            SearchTextEditType = textEditBuscarType;
        }

    }
}
