/*
 * Holds the outcome of a restriction check as two flags: whether it passed and whether a view
 * model may be opened. Merge combines results into the current instance, so one false result makes
 * that combined flag false.
 */
namespace Ralrolio.Core.Presentation.Restricters
{
    public class RestricterResult
    {
        public bool Success { get; set; }
        public bool CanOpenViewModel { get; set; }

        /// <summary>
        /// Both flags start false here, unlike the one-argument constructor.
        /// </summary>
        public RestricterResult()
        {
        }

        /// <summary>
        /// CanOpenViewModel defaults to true, so only Success varies.
        /// </summary>
        public RestricterResult(bool success)
        {
            Success = success;
            CanOpenViewModel = true;
        }

        public RestricterResult(bool success, bool canOpenViewModel)
        {
            Success = success;
            CanOpenViewModel = canOpenViewModel;
        }

        /// <summary>
        /// Changes and returns this instance: Success true merged with false gives false. A null
        /// toMerge throws.
        /// </summary>
        public RestricterResult Merge(RestricterResult toMerge)
        {
            Success = Success && toMerge.Success;
            CanOpenViewModel = CanOpenViewModel && toMerge.CanOpenViewModel;
            return this;
        }

        /// <summary>
        /// Shared by every caller, so calling Merge on it changes the flags all of them see.
        /// </summary>
        public static readonly RestricterResult SuccessResult = new RestricterResult
        {
            Success = true,
            CanOpenViewModel = true
        };
    }
}
