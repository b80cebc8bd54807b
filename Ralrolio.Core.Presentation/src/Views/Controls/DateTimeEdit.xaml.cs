/*
 * Extends the DevExpress date editor so one control works either as a day/month/year masked entry
 * or as a month-and-year picker, chosen by the Type property. The setup routine for each type is
 * looked up in a static dictionary and applied in the constructor for the default Date type, and
 * again whenever Type changes. Every incoming value also has its time of day cut off, null input
 * is allowed and the minimum date is set to 1 January 1754.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for DateTimeEdit.xaml
    /// </summary>
    public partial class DateTimeEdit : DateEdit
    {
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(DateTimeEditType), typeof(DateTimeEdit), new PropertyMetadata(DateTimeEditType.Date, OnTypeChanged));

        /// <summary>
        /// Only Date and MonthYear have entries; any other Type value would throw
        /// KeyNotFoundException where the dictionary is indexed.
        /// </summary>
        private static readonly Dictionary<DateTimeEditType, Action<DateTimeEdit>> InitFunctions = new Dictionary<DateTimeEditType, Action<DateTimeEdit>>
        {
            { DateTimeEditType.Date, InitDateControl },
            { DateTimeEditType.MonthYear, InitMonthYearControl }
        };

        public DateTimeEdit()
        {
            InitializeComponent();
            AllowNullInput = true;
            EditValueChanging += DateTimeEdit_EditValueChanging;
            InitFunctions[Type.Value].Invoke(this);
            MinValue = new DateTime(1754, 1, 1);
        }

        public DateTimeEditType? Type
        {
            get { return (DateTimeEditType?)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        private static void InitDateControl(DateTimeEdit control)
        {
            control.MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret;
            control.NullText = "__/__/____";
            control.Mask = "dd/MM/yyyy";
        }

        private static void InitMonthYearControl(DateTimeEdit control)
        {
            control.Mask = "y";
            control.AllowRoundOutOfRangeValue = true;
            control.StyleSettings = new DateEditPickerStyleSettings();
        }

        private void DateTimeEdit_EditValueChanging(object sender, EditValueChangingEventArgs editValueChangingEventArgs)
        {
            var dateEdit = sender as DateTimeEdit;
            // A null value or one already at midnight passes through; otherwise, for example, 5
            // March 14:30 becomes 5 March 00:00, and that reassignment raises this event again but
            // then returns at this check.
            if (dateEdit == null || (editValueChangingEventArgs.NewValue as DateTime?)?.Date == (editValueChangingEventArgs.NewValue as DateTime?)) return;
            dateEdit.EditValue = ((DateTime?)editValueChangingEventArgs.NewValue)?.Date;
        }

        private static void OnTypeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var control = (DateTimeEdit)dependencyObject;
            // Setting Type to null keeps the current mask setup.
            if (!(dependencyPropertyChangedEventArgs.NewValue is DateTimeEditType)) return;
            var newValue = (DateTimeEditType)dependencyPropertyChangedEventArgs.NewValue;
            InitFunctions[newValue].Invoke(control);
        }
    }
}
