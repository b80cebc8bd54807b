/*
 * Clears a zero from a numeric-mask DevExpress TextEdit when it gains focus, and puts the zero
 * back if the user leaves the field empty. ClearOnGotFocus finds the editable numeric editors in a
 * view's logical tree, rebinds their EditValue so the source updates on every change, and hooks
 * both focus events. The handlers share OriginalValues, which holds a cleared editor's zero from
 * GotFocus until LostFocus.
 */
namespace Ralrolio.Core.Presentation.Helpers
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using DevExpress.Xpf.Editors;

    public class TextEditMaskHelper
    {
        public TextEditMaskHelper()
        {
            OriginalValues = new Dictionary<TextEdit, object>();
        }

        private Dictionary<TextEdit, object> OriginalValues { get; set; }

        public void ClearOnGotFocus(UserControl view)
        {
            var textEdits = VisualElementFinder.FindLogicalChildrens<TextEdit>(view);

            foreach (var textEdit in textEdits)
            {
                if (textEdit.MaskType == MaskType.Numeric)
                {
                    if (!textEdit.IsReadOnly)
                    {
                        BindingExpression originalBinding = textEdit.GetBindingExpression(BaseEdit.EditValueProperty);
                        if (originalBinding != null)
                        {
                            // The binding in use cannot be altered, so a copy with PropertyChanged
                            // as its trigger replaces it; editors without a binding still get the
                            // focus handlers.
                            var newBinding = BindingHelper.CopyBinding(originalBinding.ParentBinding);
                            newBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                            textEdit.SetBinding(BaseEdit.EditValueProperty, newBinding);
                        }
                        textEdit.GotFocus += this.TextEditOnGotFocus;
                        textEdit.LostFocus += this.TextEditOnLostFocus;
                    }
                }
            }
        }

        private void TextEditOnGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var textEdit = (TextEdit)sender;
            if (IsZero(textEdit.EditValue))
            {
                // The check keeps a second GotFocus before LostFocus from adding the same key
                // twice, which Dictionary.Add rejects with an exception.
                if (!OriginalValues.ContainsKey(textEdit))
                {
                    OriginalValues.Add(textEdit, textEdit.EditValue);
                }
                // Validation stays off while the field holds null and is switched back on in
                // TextEditOnLostFocus.
                textEdit.CausesValidation = false;
                textEdit.EditValue = null;
            }
        }

        private void TextEditOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var textEdit = (TextEdit)sender;

            // Restores only when the user left the field empty; a typed value replaces the zero
            // and the saved entry is dropped.
            if (textEdit.MaskType == MaskType.Numeric && OriginalValues.ContainsKey(textEdit))
            {
                textEdit.CausesValidation = true;
                if (textEdit.EditValue == null)
                {
                    textEdit.SetValue(BaseEdit.EditValueProperty, OriginalValues[textEdit]);
                }
                OriginalValues.Remove(textEdit);
            }
        }

        private static bool IsNumeric(object val)
        {
            return ((((val is int) || (val is long)) || (val is decimal)) || (val is double));
        }

        /// <summary>
        /// Only boxed int, long, decimal and double count, so 0m or 0.0 is cleared, but a float or
        /// short zero, or null, is left as is.
        /// </summary>
        private static bool IsZero(object val)
        {
            if (!IsNumeric(val))
                return false;

            if (val is int) return (int)val == 0;
            if (val is long) return (long)val == 0;
            if (val is decimal) return (decimal)val == 0;
            if (val is double) return (double)val == 0;

            return false;
        }
    }
}
