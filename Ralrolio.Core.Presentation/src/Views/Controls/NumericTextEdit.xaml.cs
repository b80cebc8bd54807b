/*
 * Specialises a DevExpress TextEdit for numbers: a Type setting picks a numeric mask, and each
 * typed value is checked before it is accepted. Changing Type, DecimalPositions or AllowNegative
 * looks up the initializer for the current type in InitFunctions and re-applies its mask. Changing
 * MaxLength does the same, but only for IntegerWithLeftZeros. A nonempty Mask set from outside is
 * recorded in UserHasSetMask, and the initializers then keep it. Every proposed edit value goes
 * through the EditValueChanging handler, where sign, integer-part length, percentage range and
 * integer range checks can each cancel the change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for NumericTextEdit.xaml
    /// </summary>
    public partial class NumericTextEdit : TextEdit
    {
        /// <summary>
        /// Defaults to false, so ValidateNegatives refuses any value starting with a minus sign
        /// until this is turned on.
        /// </summary>
        public static readonly DependencyProperty AllowNegativeProperty =
            DependencyProperty.Register("AllowNegative", typeof (bool), typeof (NumericTextEdit),
                                        new PropertyMetadata(false, OnAllowNegativeChanged));

        /// <summary>
        /// The default of Integer means a new control gets the integer mask in its constructor,
        /// before any XAML values are applied.
        /// </summary>
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof (NumericTextEditType), typeof (NumericTextEdit),
                                        new PropertyMetadata(NumericTextEditType.Integer, OnTypeChanged));

        /// <summary>
        /// With the default of 2, Percentage builds the mask "P2" and Decimal appends two fraction
        /// zeros.
        /// </summary>
        public static readonly DependencyProperty DecimalPositionsProperty =
            DependencyProperty.Register("DecimalPositions", typeof (int), typeof (NumericTextEdit),
                                        new PropertyMetadata(2, DecimalPositionsChanged));

        /// <summary>
        /// Sets the most characters ValidateIntegerPart allows before the first '.' or ','. The
        /// percentage initializers overwrite it with 3.
        /// </summary>
        public static readonly DependencyProperty IntegerPositionsProperty =
            DependencyProperty.Register("IntegerPositions", typeof (int), typeof (NumericTextEdit),
                                        new PropertyMetadata(10));

        /// <summary>
        /// Upper bound used by ValidateInteger and ValidatePercentage; the percentage initializers
        /// set it to 100.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof (double), typeof (NumericTextEdit),
                                        new PropertyMetadata(double.MaxValue));

        /// <summary>
        /// Lower bound, read only by ValidateInteger; ValidatePercentage always uses 0 as its lower
        /// bound.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof (double), typeof (NumericTextEdit),
                                        new PropertyMetadata(double.MinValue));

        /// <summary>
        /// Each callback indexes this dictionary directly, so a Type value without an entry here
        /// would throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<NumericTextEditType, Action<NumericTextEdit>> InitFunctions =
            new Dictionary<NumericTextEditType, Action<NumericTextEdit>>
            {
                {NumericTextEditType.Percentage, InitPercentageControl},
                {NumericTextEditType.PercentageInteger, InitPercentageIntegerControl},
                {NumericTextEditType.Integer, InitIntegerControl},
                {NumericTextEditType.Decimal, InitDecimalControl},
                {NumericTextEditType.IntegerWithLeftZeros, InitIntegerWithLeftZerosControl}
            };

        static NumericTextEdit()
        {
            // The Mask callback tracks whether a mask is present. MaxLength defaults to 0, so the
            // left-zeros mask is only built once MaxLength is set to a positive value.
            MaskProperty.OverrideMetadata(typeof (NumericTextEdit),
                                          new FrameworkPropertyMetadata(null, OnMaskChangedCallback));
            MaxLengthProperty.OverrideMetadata(typeof (NumericTextEdit),
                                               new FrameworkPropertyMetadata(0, OnMaxLengthChangedCallback));
            NullValueProperty.OverrideMetadata(typeof (NumericTextEdit),
                                               new FrameworkPropertyMetadata(null));
        }

        public NumericTextEdit()
        {
            InitializeComponent();
            AllowNullInput = true; 
            AllowSpinOnMouseWheel = false;
            // Subscribed before any mask is applied, so every later value change passes through
            // the validators.
            EditValueChanging += NumericTextEdit_EditValueChanging;
            if (!Type.HasValue) return;
            InitFunctions[Type.Value](this);
        }

        private bool UserHasSetMask { get; set; }

        public bool AllowNegative
        {
            get { return (bool) GetValue(AllowNegativeProperty); }
            set { SetValue(AllowNegativeProperty, value); }
        }

        public NumericTextEditType? Type
        {
            get { return (NumericTextEditType?)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        private static void DecimalPositionsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var control = dependencyObject as NumericTextEdit;
            if (control == null || !control.Type.HasValue) return;
            InitFunctions[control.Type.Value](control);
        }

        public int DecimalPositions
        {
            get { return (int) GetValue(DecimalPositionsProperty); }
            set { SetValue(DecimalPositionsProperty, value); }
        }

        public int IntegerPositions
        {
            get { return (int) GetValue(IntegerPositionsProperty); }
            set { SetValue(IntegerPositionsProperty, value); }
        }

        public double MaxValue
        {
            get { return (double) GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public double MinValue
        {
            get { return (double) GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        private static void InitPercentageControl(NumericTextEdit control)
        {
            // Example: DecimalPositions 2 gives "P2". IntegerPositions and MaxValue are set even
            // when a user-set mask makes InternalSetMask do nothing.
            InternalSetMask(control, MaskType.Numeric, "P" + control.DecimalPositions);
            
            control.IntegerPositions = 3;
            control.MaxValue = 100;
        }

        private static void InitPercentageIntegerControl(NumericTextEdit control)
        {
            InternalSetMask(control, MaskType.Numeric, "P0");
            
            control.IntegerPositions = 3;
            control.MaxValue = 100;
        }

        private static void InitIntegerControl(NumericTextEdit control)
        {
            InternalSetMask(control, MaskType.Numeric, "###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,##0");
        }
        
        private static void InitDecimalControl(NumericTextEdit control)
        {
            // Builds the fraction part: DecimalPositions 3 gives ".000", while 1, 0 or a negative
            // value all give ".0", because the loop only adds zeros after the first.
            var decimalPositions = ".0";
            var position = control.DecimalPositions;
            while (position > 1)
            {
                decimalPositions += "0";
                position--;
            }

            InternalSetMask(control, MaskType.Numeric,
                "###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,##0" +
                decimalPositions);
        }

        private static void InitIntegerWithLeftZerosControl(NumericTextEdit control)
        {
            if (control.UserHasSetMask) return;
            // Only a MaxLength from 1 to int.MaxValue - 1 produces a mask. For example, MaxLength
            // 5 gives "d5", padded with '0' placeholders.
            if (control.MaxLength <= 0 || control.MaxLength >= int.MaxValue) return;
            InternalSetMask(control, MaskType.Numeric, "d" + Convert.ToString(control.MaxLength));
            control.MaskPlaceHolder = '0';
            control.AllowNullInput = true;
        }

        /// <summary>
        /// Leaves any mask set from outside in place; only masks applied here are replaced when the
        /// type or its settings change.
        /// </summary>
        private static void InternalSetMask(NumericTextEdit control, MaskType maskType, string mask)
        {
            if (control.UserHasSetMask)
            {
                return;
            }
            else
            {
                // Setting Mask fires OnMaskChangedCallback, which sets UserHasSetMask to true for
                // this nonempty mask. The reset two lines down must come after it, so the mask
                // counts as internal and later type changes can still replace it.
                control.MaskType = maskType;
                control.Mask = mask;
                control.UserHasSetMask = false;
            }
        }

        private static void OnTypeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var control = (NumericTextEdit)dependencyObject;
            // A null or non-enum new value leaves the current mask unchanged.
            if (!(dependencyPropertyChangedEventArgs.NewValue is NumericTextEditType)) return;
            var numericTextEditType = (NumericTextEditType)dependencyPropertyChangedEventArgs.NewValue;
            InitFunctions[numericTextEditType](control);
        }

        private static void OnAllowNegativeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var control = (NumericTextEdit)dependencyObject;
            if (!control.Type.HasValue) return;
            InitFunctions[control.Type.Value](control);
        }

        private static void OnMaskChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var control = (NumericTextEdit)dependencyObject;
            // Fires for internal masks too; InternalSetMask clears the flag again right after its
            // own assignment.
            control.UserHasSetMask = !string.IsNullOrEmpty(control.Mask);
        }

        private static void OnMaxLengthChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var control = (NumericTextEdit)dependencyObject;
            // Only the IntegerWithLeftZeros mask depends on MaxLength, so other types ignore this
            // change.
            if (!control.Type.HasValue || !(control.Type.Value == NumericTextEditType.IntegerWithLeftZeros)) return;
            InitFunctions[control.Type.Value](control);
        }

        private void NumericTextEdit_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            var control = (NumericTextEdit)sender;

            // All four checks run even after an earlier one has cancelled. None of them sets
            // IsCancel back to false, so any single failure rejects the value.
            ValidateNegatives(control, e);
            ValidateIntegerPart(control, e);
            ValidatePercentage(control, e);
            ValidateInteger(control, e);
        }

        private void ValidateInteger(NumericTextEdit control, EditValueChangingEventArgs e)
        {
            if (!(Type.HasValue && Type.Value == NumericTextEditType.Integer)) return;
            var value = Convert.ToString(e.NewValue);
            if (string.IsNullOrEmpty(value)) return;
            // Parses with the current culture. For example, with MinValue 0 the value "-5" is
            // cancelled, while "7" within both bounds passes.
            if (!(double.Parse(value) < MinValue) && !(double.Parse(value) > MaxValue)) return;
            e.Handled = true;
            e.IsCancel = true;
        }

        private void ValidateNegatives(NumericTextEdit control, EditValueChangingEventArgs e)
        {
            if (control.AllowNegative) return;
            var value = Convert.ToString(e.NewValue);
            if (string.IsNullOrEmpty(value)) return;
            // Only a leading minus is checked; an empty or null value passes.
            if (!value.StartsWith("-")) return;
            e.Handled = true;
            e.IsCancel = true;
        }

        private void ValidateIntegerPart(NumericTextEdit control, EditValueChangingEventArgs e)
        {
            var value = Convert.ToString(e.NewValue);
            // Example: with IntegerPositions 3, "12345.67" yields "12345" (5 characters) and is
            // cancelled. "1,234" yields "1" and passes. A leading minus counts as a character, so
            // "-100" has length 4.
            var valueSplitted = value.Split(new [] {".", ","}, StringSplitOptions.RemoveEmptyEntries);
            if (!(valueSplitted.Length > 0)) return;
            if (valueSplitted[0].Length <= control.IntegerPositions) return;
            e.Handled = true;
            e.IsCancel = true;
        }

        private void ValidatePercentage(NumericTextEdit control, EditValueChangingEventArgs e)
        {
            if (!(control.Type == NumericTextEditType.Percentage || control.Type == NumericTextEditType.PercentageInteger)) return;
            // Maps "." to the culture's decimal separator so double.Parse reads it as a fraction.
            // With MaxValue 100, "55.5" is accepted, while "150" and any negative value are
            // cancelled.
            var value = Convert.ToString(e.NewValue).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            if (string.IsNullOrEmpty(value)) return;
            var integerPositions = IntegerPositions >= 2 && IntegerPositions <= 10 ? IntegerPositions : 2;
            double maxValue = MaxValue;
            if (double.Parse(value) >= 0 && double.Parse(value) <= maxValue) return;
            e.Handled = true;
            e.IsCancel = true;
        }

    }
}
