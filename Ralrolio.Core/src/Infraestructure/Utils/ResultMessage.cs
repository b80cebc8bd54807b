namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// The outcome of a run of steps: each step is recorded as done or failed, and the message
    /// tells how the run went.
    /// </summary>
    public class ResultMessage
    {
        private int correctos;
        private int errores;

        /// <summary>
        /// Records one step: <paramref name="ok"/> when it was done, false when it failed.
        /// </summary>
        public void AddError(bool ok)
        {
            if (ok) correctos++;
            else errores++;
        }

        public bool HasErrors()
        {
            return errores > 0;
        }

        /// <summary>
        /// <paramref name="textoCorrecto"/> (or a plain "done") when no step failed, else how many
        /// steps were done and how many failed.
        /// </summary>
        public string BuildMessage(string textoCorrecto = null)
        {
            if (!HasErrors()) return textoCorrecto ?? "Proceso realizado correctamente";
            return string.Format("Proceso realizado con errores: {0} correctos, {1} con errores", correctos, errores);
        }
    }
}
