namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;

    /// <summary>
    /// Contrato para los datos de un GrupoTarifa.
    /// </summary>
    public interface IGrupoTarifaDto
    {
        /// <summary>
        /// Gets or sets Año al que pertenece esta serie de arreglos.
        /// </summary>
        int Anyo { get; set; }

        /// <summary>
        /// Gets or sets Código del régimen de la TGSS al que se asocia esta versión de GrupoTarifa.
        /// </summary>
        int? RegimenId { get; set; }

        /// <summary>
        /// Gets or sets Mes en el que la aplicación de este convenio entra en vigor
        /// </summary>
        int MesInicioAplicacion { get; set; }

        /// <summary>
        /// Gets or sets Conjunto de Rangos de un GrupoTarifa.
        /// </summary>
        ObservableCollection<LimiteGrupoTarifaDto> Limites { get; set; }

        /// <summary>
        /// Asigna una serie de limites a un grupotarifa.
        /// </summary>
        /// <param name="limites">Lista de limites a aplicar.</param>
        void SetLimites(IList<LimiteGrupoTarifaDto> limites);
    }
}
