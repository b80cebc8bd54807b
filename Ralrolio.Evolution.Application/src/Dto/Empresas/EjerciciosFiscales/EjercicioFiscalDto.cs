using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales
{
    /// <summary>
    /// A fiscal year of a company: the forms it files and the account it pays them from.
    /// </summary>
    [MapFrom(typeof(EjercicioFiscal))]
    public class EjercicioFiscalDto : BaseDto
    {
        public EmpresaDto Empresa { get; set; }

        public string Descripcion { get; set; }

        /// <summary>
        /// A split year runs from Desde1 to Hasta1 and from Desde2 to Hasta2.
        /// </summary>
        public bool EsPeriodoPartido { get; set; }

        public DateTime? Desde1 { get; set; }

        public DateTime? Hasta1 { get; set; }

        public DateTime? Desde2 { get; set; }

        public DateTime? Hasta2 { get; set; }

        /// <summary>
        /// The first day of the year.
        /// </summary>
        public DateTime? FechaInicio
        {
            get { return Desde1; }
        }

        /// <summary>
        /// The last day of the year: the end of its second period when it is split.
        /// </summary>
        public DateTime? FechaFin
        {
            get { return EsPeriodoPartido ? Hasta2 : Hasta1; }
        }

        public CuentaBancoDto CuentaBanco { get; set; }

        public ModeloAPresentarDto Modelo111 { get; set; }

        public ModeloAPresentarDto Modelo115 { get; set; }

        public ModeloAPresentarDto Modelo123 { get; set; }

        public ModeloAPresentarDto Modelo130 { get; set; }

        public ModeloAPresentarDto Modelo131 { get; set; }

        public ModeloAPresentarDto Modelo140 { get; set; }

        public ModeloAPresentarDto Modelo180 { get; set; }

        public ModeloAPresentarDto Modelo184 { get; set; }

        public ModeloAPresentarDto Modelo190 { get; set; }

        public ModeloAPresentarDto Modelo193 { get; set; }

        public ModeloAPresentarDto Modelo202 { get; set; }

        public ModeloAPresentarDto Modelo216 { get; set; }

        public ModeloAPresentarDto Modelo296 { get; set; }

        public ModeloAPresentarDto Modelo303 { get; set; }

        public ModeloAPresentarDto Modelo322 { get; set; }

        public ModeloAPresentarDto Modelo340 { get; set; }

        public ModeloAPresentarDto Modelo347 { get; set; }

        public ModeloAPresentarDto Modelo349 { get; set; }

        public ModeloAPresentarDto Modelo353 { get; set; }

        public ModeloAPresentarDto Modelo390 { get; set; }

        public ModeloAPresentarDto Modelo410 { get; set; }

        public ModeloAPresentarDto Modelo411 { get; set; }

        public ModeloAPresentarDto Modelo415 { get; set; }

        public ModeloAPresentarDto Modelo420 { get; set; }

        public ModeloAPresentarDto Modelo421 { get; set; }

        public ModeloAPresentarDto Modelo425 { get; set; }
    }
}
