using System.Collections.Generic;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Centro de trabajo de la ficha de un trabajador, con lo que la ficha necesita de él: convenios,
    /// cuentas, calendarios y configuración de la Seguridad Social.
    /// </summary>
    [MapFrom(typeof(Centro))]
    public class TrabajadorCentroDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Nombre { get; set; }

        public IList<ConvenioEmpresaDto> Convenios { get; set; }

        public IList<CuentaBancoDto> CuentasBanco { get; set; }

        public IList<DatosCalendarioDto> DatosCalendarios { get; set; }

        public TrabajadorConfiguracionSeguridadSocialDto ConfiguracionSeguridadSocial { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Nombre);
        }
    }
}
