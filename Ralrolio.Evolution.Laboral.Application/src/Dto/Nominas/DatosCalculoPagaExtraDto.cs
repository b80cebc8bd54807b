/*
 * Holds one result row with a code, a name, a total amount, a prorated amount and two enum
 * settings, for prorating and distribution. Each value sits behind a plain get/set property with
 * no checks and no change notification.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    /// <summary>
    /// MapFrom names DatosCalculoPagaExtra as the source type, so renaming or retyping a property
    /// here may need a matching change on that entity.
    /// </summary>
    [MapFrom(typeof(DatosCalculoPagaExtra))]
    public class DatosCalculoPagaExtraDto : BaseDto
    {
        private string codigo;
        private string nombre;
        private decimal importeTotal;
        private decimal importeProrrateado;
        private TipoProrarrateo tipoProrrateo;
        private DistribucionPagasExtra tipoDistribucion;

        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }

        public decimal ImporteTotal
        {
            get { return importeTotal; }
            set { importeTotal = value; }
        }

        public decimal ImporteProrrateado
        {
            get { return importeProrrateado; }
            set { importeProrrateado = value; }
        }

        public TipoProrarrateo TipoProrrateo
        {
            get { return tipoProrrateo; }
            set { tipoProrrateo = value; }
        }

        public DistribucionPagasExtra TipoDistribucion
        {
            get { return tipoDistribucion; }
            set { tipoDistribucion = value; }
        }
    }
}
