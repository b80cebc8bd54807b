/*
 * Carries companies, workers and a per-EstadoTramo integer map together as one data-contract
 * result.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract]
    public class ResultadoEmpresasTrabajadoresDto
    {
        /// <summary>
        /// Every collection starts empty, so callers can add to it at once. The public setters
        /// still allow replacing a collection, including with null.
        /// </summary>
        public ResultadoEmpresasTrabajadoresDto()
        {
            Empresas = new ObservableCollection<EmpresaBasesDto>();
            Trabajadores = new ObservableCollection<TrabajadorBasesDto>();
            Contador = new Dictionary<EstadoTramo, int>();
        }

        #region Properties

        [DataMember]
        public ObservableCollection<EmpresaBasesDto> Empresas { get; set; }

        [DataMember]
        public ObservableCollection<TrabajadorBasesDto> Trabajadores { get; set; }

        [DataMember]
        public Dictionary<EstadoTramo, int> Contador { get; set; }

        #endregion
    }
}
