/*
 * Shows a video tutorial inside a docking screen that opens only for users granted the
 * AccesoVideoTutoriales permission. Setting DisplayName asks the base class for the matching video
 * and stores it in SourceVideo, and AbrirLink opens that video's address with the system's default
 * handler.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.VideoTutorial;
using Ralrolio.Core.Presentation.Restricters;
using Caliburn.Micro;
using System;
using Ralrolio.Core.Presentation.BaseViewModel;
using System.Diagnostics;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.VideoTutorial
{
    [AccessPermissionRestriction("AccesoVideoTutoriales")]
    public class VideoTutorialViewModel : DXDockingScreen, IVideoTutorialViewModel
    {
        private Uri sourceVideo = null;

        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        public VideoTutorialViewModel(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        public IEventAggregator EventAggregator { get; set; }

        public override bool IsVideoTutorialViewModel
        {
            get { return true; }
        }

        /// <summary>
        /// Uri's inequality operator compares addresses, so assigning an equal Uri raises no
        /// notification.
        /// </summary>
        public Uri SourceVideo
        {
            get { return sourceVideo; }
            set
            {
                if (value != sourceVideo)
                {
                    sourceVideo = value;
                    NotifyOfPropertyChange("SourceVideo");
                }
            }
        }

        public override string DisplayName
        {
            get
            {
                return base.DisplayName;
            }
            set
            {
                base.DisplayName = value;
                this.NotifyOfPropertyChange<string>(() => this.DisplayName);

                // Runs after base.DisplayName is set, so the getter already returns the new name
                // and the chosen video matches it.
                SourceVideo = base.SeleccionarVideo(DisplayName);
            }
        }

        public void AbrirLink()
        {
            // Every exception is discarded without a message, including the one raised when no
            // video has been selected yet and sourceVideo is null.
            try
            {
                Process.Start(sourceVideo.AbsoluteUri);
            }
            catch (Exception)
            {
            }
        }
    }
}
