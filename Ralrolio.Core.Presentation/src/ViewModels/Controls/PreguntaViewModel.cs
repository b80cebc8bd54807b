/*
 * Holds a question, a title and two button labels for a confirmation screen, and records which
 * button closed it. Accept and Cancel each set Resultado and then call TryClose, so a caller reads
 * Resultado once the screen has closed.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Docking;

namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    public class PreguntaViewModel : DXDockingScreen
    {
        // Fields
        private string displayName;
        private string pregunta;
        private string labelButtonAccept;
        private string labelButtonCancel;
        /// <summary>
        /// Backing field for Resultado, which starts as false.
        /// </summary>
        private bool result;

        // Constructors
        public PreguntaViewModel(string displayName, string pregunta, string labelButtonAccept, string labelButtonCancel) {
            DisplayName = displayName;
            Pregunta = pregunta;
            LabelButtonAccept = labelButtonAccept;
            LabelButtonCancel = labelButtonCancel;
        }

        // Properties
        public override string DisplayName {
            get => displayName;
            set {
                // The equality check stops a repeated assignment from raising a DisplayName
                // notification.
                if (value == displayName) return;
                displayName = value;
                NotifyOfPropertyChange("DisplayName");
            }
        }

        public string Pregunta {
            get => pregunta;
            set {
                if (pregunta == value) return;
                pregunta = value;
                NotifyOfPropertyChange("Pregunta");
            }
        }

        public string LabelButtonAccept {
            get => labelButtonAccept;
            set {
                if (labelButtonAccept == value) return;
                labelButtonAccept = value;
                NotifyOfPropertyChange("LabelButtonAccept");
            }
        }

        public string LabelButtonCancel {
            get => labelButtonCancel;
            set {
                if (labelButtonCancel == value) return;
                labelButtonCancel = value;
                NotifyOfPropertyChange("LabelButtonCancel");
            }
        }

        /// <summary>
        /// Raises no change notification. The value is meant to be read after the screen closes,
        /// not bound live.
        /// </summary>
        public bool Resultado { get => result; set => result = value; }

        // Methods
        public void Accept() {
            // Resultado is set before TryClose so that any code reacting to the close already sees
            // the answer.
            Resultado = true;
            TryClose();
        }

        public void Cancel() {
            Resultado = false;
            TryClose();
        }
    }
}
