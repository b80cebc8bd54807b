/*
 * Period selector for data contract serialization, currently holding one value.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    [DataContract]
    public enum PeriodosEnum
    {
        /// <summary>
        /// Without EnumMember, the data contract would exclude this value.
        /// </summary>
        [EnumMember]
        TodosLosPeriodos,
    }
}
