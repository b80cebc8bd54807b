/*
 * Makes a fresh WPF Binding carrying the settings of an existing one, so a caller such as
 * TextEditMaskHelper can change a setting like UpdateSourceTrigger and apply the result, since WPF
 * refuses changes to a Binding that is already in use. The copy is shallow: Path, Converter,
 * ConverterParameter and the other reference values are the same objects as in the original.
 */
namespace Ralrolio.Core.Presentation.Helpers
{
    using System.Windows.Data;

    public class BindingHelper
    {
        public static Binding CopyBinding(Binding binding)
        {
            Binding newBinding = new Binding
            {
                UpdateSourceTrigger = binding.UpdateSourceTrigger,
                ValidatesOnDataErrors = binding.ValidatesOnDataErrors,
                Mode = binding.Mode,
                Path = binding.Path,
                AsyncState = binding.AsyncState,
                BindingGroupName = binding.BindingGroupName,
                BindsDirectlyToSource = binding.BindsDirectlyToSource,
                Converter = binding.Converter,
                ConverterCulture = binding.ConverterCulture,
                ConverterParameter = binding.ConverterParameter,
                ElementName = binding.ElementName,
                FallbackValue = binding.FallbackValue,
                IsAsync = binding.IsAsync,
                NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated,
                NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated,
                NotifyOnValidationError = binding.NotifyOnValidationError,
                StringFormat = binding.StringFormat,
                TargetNullValue = binding.TargetNullValue,
                UpdateSourceExceptionFilter = binding.UpdateSourceExceptionFilter,
                ValidatesOnExceptions = binding.ValidatesOnExceptions,
                XPath = binding.XPath,
                Delay = binding.Delay,
                ValidatesOnNotifyDataErrors = binding.ValidatesOnNotifyDataErrors
            };

            // Source and RelativeSource are set only when the original set them, because a Binding
            // accepts just one of ElementName, Source and RelativeSource, and ElementName was
            // already copied above.
            if (binding.Source != null)
            {
                newBinding.Source = binding.Source;
            }

            if (binding.RelativeSource != null)
            {
                newBinding.RelativeSource = binding.RelativeSource;
            }

            return newBinding;
        }
    }
}
