/*
 * Holds a message, a label and an editable text value for a view to bind to, and raises a change
 * notification only when one of the three strings really changes. Accept and Cancel both just ask
 * to close the screen.
 */
using Ralrolio.Core.Presentation.ViewModels.Interfaces.Controls;
using Caliburn.Micro;

namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    public class DisplayMessageTextEditViewModel : DXDockingScreen, IDisplayMessageTextEditViewModel
    {
        /// <summary>
        /// Backing fields for the three properties; they stay null until first set.
        /// </summary>
        string message, labelTextEdit, editValueTextEdit;

        public string Message
        {
            get { return message; }
            set
            {
                // String != compares text, not references, so assigning equal text raises no
                // notification.
                if (value != message)
                {
                    message = value;
                    NotifyOfPropertyChange(() => Message);
                }
            }
        }

        public string LabelTextEdit
        {
            get { return labelTextEdit; }
            set
            {
                if (value != labelTextEdit)
                {
                    labelTextEdit = value;
                    NotifyOfPropertyChange(() => LabelTextEdit);
                }
            }
        }

        public string EditValueTextEdit
        {
            get { return editValueTextEdit; }
            set
            {
                if (value != editValueTextEdit)
                {
                    editValueTextEdit = value;
                    NotifyOfPropertyChange(() => EditValueTextEdit);
                }
            }
        }

        public void Accept()
        {
            // Accept and Cancel do the same thing, so nothing here records which one closed the
            // screen.
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }
    }
}
