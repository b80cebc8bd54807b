/*
 * Models one day cell of a popup calendar as a bindable object, with flags for the target month,
 * selection, holiday, Sunday and today, plus its date. Each setter raises Caliburn.Micro
 * property-change notifications so bound views refresh. The selection methods change the state
 * only for days in the target month and then raise OnChanged, so a listener can react to the day
 * that changed.
 */
using System;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class DiaPopup : PropertyChangedBase
    {
        public delegate void Changed(object source, EventArgs e);

        private bool isTargetMonth = false;
        public bool IsTargetMonth 
        {
            get { return isTargetMonth; }
            set
            {
                isTargetMonth = value;
                NotifyOfPropertyChange(() => IsTargetMonth);
            }
        }

        private bool isSelected = false;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
                // IsSelectedWithIT has no backing field, so its change has to be announced here
                // for bindings to re-read it.
                NotifyOfPropertyChange(() => IsSelectedWithIT);
            }
        }

        private bool isIT = false;
        public bool IsIT
        {
            get { return isIT; }
            set
            {
                isIT = value;
                NotifyOfPropertyChange(() => IsIT);
            }
        }

        public bool IsSelectedWithIT
        {
            // Derived on each read; for example IsSelected true with IsIT false gives false.
            get { return (this.IsSelected && this.IsIT); }
        }
        
        private bool isHoliday = false;
        public bool IsHoliday
        {
            get { return isHoliday; }
            set
            {
                isHoliday = value;
                NotifyOfPropertyChange(() => IsHoliday);
            }
        }

        private bool isSunday = false;
        public bool IsSunday
        {
            get { return isSunday; }
            set
            {
                isSunday = value;
                NotifyOfPropertyChange(() => IsSunday);
            }
        }

        private bool isToday = false;
        public bool IsToday
        {
            get { return isToday; }
            set
            {
                isToday = value;
                NotifyOfPropertyChange(() => IsToday);
            }
        }

        private DateTime date;
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                NotifyOfPropertyChange(() => Date);
            }
        }


        /// <summary>
        /// Raised through NotifyChanges, with the day itself as source.
        /// </summary>
        public event Changed OnChanged;

        /// <summary>
        ///     Inverteix el valor de Seleccionat i notifica que s'ha modificat
        /// </summary>
        public void Select(DiaPopup model)
        {
            // Days outside the target month ignore toggles and raise no event.
            if (!isTargetMonth) { return; }
            IsSelected = !IsSelected;
            NotifyChanges();
        }

        public void SetAsSelected()
        {
            if (!IsTargetMonth) { return; }
            // The property is written only when it changes, so no PropertyChanged fires if the day
            // is already selected, yet OnChanged below still fires.
            if (!IsSelected)
            {
                IsSelected = true;
            }
            NotifyChanges();
        }

        public void SetAsUnSelected()
        {
             if (!IsTargetMonth) { return; }

             if (IsSelected)
            {
                IsSelected = false;
            }
             NotifyChanges();
        }

        protected void NotifyChanges()
        {
            // With no subscribers the delegate is null, and invoking it would throw a
            // NullReferenceException.
            if (OnChanged != null)
            {
                OnChanged(this, new EventArgs());
            }
        }
    }
}
