namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Interfaz de conceptos salariales con la propiedad ConceptosAsociados
    /// </summary>
    /// <typeparam name="TConceptoSalarial">Ambito concepto</typeparam>
    public interface IConceptoSalarialWithConceptosAsociados<TConceptoSalarial>
    {
        /// <summary>
        /// Conceptos a generar
        /// </summary>
        ObservableCollection<TConceptoSalarial> ConceptosAsociados { get; set; }

        /// <summary>
        /// Propiedad bool si el tipo de concepto es igual a vacaciones
        /// </summary>
        bool ConceptosSalarialesAsociadosEnabled { get; }
    }
}
