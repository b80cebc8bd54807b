/*
 * Groups an EmpresaDto with its Locales, Actividades and CuentasBanco collections for the
 * EmpresaConEjercicioFiscalYActividad entity. Only Empresa has a backing field and raises
 * NotifyOfPropertyChange; the three collections are auto-properties marked ExplicitExpansion.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Bancos;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(EmpresaConEjercicioFiscalYActividad))]
    public class EmpresaConEjercicioFiscalYActividadDto : BaseDto
    {
        #region Fields
        private EmpresaDto empresa;
        #endregion

        #region Properties

        public EmpresaDto Empresa
        {
            get { return empresa; }
            set
            {
                empresa = value;
                NotifyOfPropertyChange("Empresa");
            }
        }
        /// <summary>
        /// No constructor creates these collections, so each one is null until it is assigned, and
        /// code must check for null before enumerating.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<LocalDto> Locales { get; set; }
        [ExplicitExpansion]
        public ObservableCollection<ActividadDto> Actividades { get; set; }
        [ExplicitExpansion]
        public ObservableCollection<CuentaBancoDto> CuentasBanco { get; set; }

        #endregion
    }
}
