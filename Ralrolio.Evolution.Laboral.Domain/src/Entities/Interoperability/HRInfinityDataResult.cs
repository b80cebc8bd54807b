/*
 * Plain holder of five string fields, Message and SID among them, none of which is parsed, typed
 * or checked here.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class HRInfinityDataResult
    {
        public string Message { get; set; }

        public string SID { get; set; }

        public string Seq { get; set; }

        public string LogSeq { get; set; }

        public string Test { get; set; }
    }
}
