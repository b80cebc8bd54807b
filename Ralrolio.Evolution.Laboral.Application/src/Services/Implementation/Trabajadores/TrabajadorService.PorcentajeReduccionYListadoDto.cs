/*
 * Two private helpers of the worker service. The first computes what fraction of a worker's
 * registered days in a period carry a multiple-birth working-time reduction. The second flattens a
 * worker, their company and their latest Ficha into a listing row for exports. Both receive the
 * period bounds and the latest Ficha from the caller.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Services;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using AutoMapper;
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Métodos Privados

        #region Ficheros

        /// <summary>
        /// Days of alta are summed over every Ficha of the worker, while reduction days come only
        /// from VariacionDiaYHora entries of type ReduccionJornadaPartoMultiple. The result is a
        /// plain ratio, not a percentage: 30 days of alta with 6 reduction days returns 0.2.
        /// </summary>
        private decimal CalcularPorcentajeReduccion(DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Ficha ultimaFicha)
        {
            decimal porcentajeReduccion = 0;
            decimal dias = 0;
            decimal diasReduccion = 0;

            foreach (var ficha in trabajador.Fichas)
            {
                // Each Ficha counts its days with its own calculation type, so days from several
                // Fichas in the same period add together.
                dias += ficha.DiasAltaEnElPeriodo(fechaInicio, fechaFin, ficha.GetTipoCalculo());

                var basesCotizacion = ficha.Variaciones.OfType<VariacionDiaYHora>().ToList();

                foreach (var item in basesCotizacion)
                {
                    // Only the month and year of fechaInicio select variations; fechaFin plays no
                    // part here, so a period spanning months counts only its first month's
                    // reductions.
                    if (item.Mes == fechaInicio.Month && item.Anyo == fechaInicio.Year && item.Tipo == TipoDiaYHoraEnum.ReduccionJornadaPartoMultiple)
                        diasReduccion += item.Dias.Sum(x => x.Cantidad);
                }
            }

            // When no Ficha has days in the period this returns 0 instead of dividing by zero.
            porcentajeReduccion = (dias == 0) ? 0 : diasReduccion / dias;

            return porcentajeReduccion;
        }

        #endregion Ficheros

        #region Exportaciones

        /// <summary>
        /// Worker identity comes from Trabajador, while centre, address, contract and IRPF data
        /// come from ultimaFicha. Only the two poblaciones are null-checked, so the company,
        /// identification, centre, domicile, contract and IRPF objects must all be present.
        /// </summary>
        private static TrabajadorListadoDto CreateTrabajadorListadoDto(DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Ficha ultimaFicha)
        {
            TrabajadorListadoDto oTrabajadorListado = new TrabajadorListadoDto();

            oTrabajadorListado.Id = trabajador.Id;
            oTrabajadorListado.CodigoTrabajador = trabajador.CodigoTrabajador;
            // String concatenation treats a null SegundoApellido as empty, leaving a trailing
            // space.
            oTrabajadorListado.NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido;
            oTrabajadorListado.IdFichaReferida = ultimaFicha.Id;
            // All Ficha ids are listed here, whereas IdFichaReferida holds only the latest one.
            oTrabajadorListado.IdsFichasReferidas = trabajador.Fichas.Select(f => f.Id).ToList();
            oTrabajadorListado.NumeroFicha = ultimaFicha.Numero;

            oTrabajadorListado.Nombre = trabajador.Nombre;
            oTrabajadorListado.Apellido = trabajador.Apellido;
            oTrabajadorListado.SegundoApellido = trabajador.SegundoApellido;
            oTrabajadorListado.FechaNacimiento = trabajador.FechaNacimiento;
            oTrabajadorListado.NifCif = trabajador.NifCif;
            oTrabajadorListado.NAF = trabajador.NAF;

            oTrabajadorListado.IdEmpresa = trabajador.Empresa.Empresa.Id;
            oTrabajadorListado.IdEmpresaLaboral = trabajador.EmpresaId;
            oTrabajadorListado.CodigoEmpresa = trabajador.Empresa.Empresa.Codigo;
            oTrabajadorListado.NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa;
            oTrabajadorListado.CifEmpresa = trabajador.Empresa.Empresa.NifCif;

            oTrabajadorListado.IdCentro = ultimaFicha.DatosIdentificacion.CentroTrabajo.Id;
            oTrabajadorListado.CodigoCentro = ultimaFicha.DatosIdentificacion.CentroTrabajo.Codigo;
            oTrabajadorListado.NombreCentro = ultimaFicha.DatosIdentificacion.CentroTrabajo.Nombre;
            oTrabajadorListado.PoblacionTrabajador = (ultimaFicha.DatosIdentificacion.Domicilio.Poblacion != null) ? ultimaFicha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty;
            // The centre's population is taken from the company's fiscal address, falling back to
            // empty when that address or its population is missing.
            oTrabajadorListado.PoblacionCentro = (trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null) ? trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty;

            // True only when the baja date lies inside the period, bounds included; a baja before
            // fechaInicio gives false although FechaBaja is still copied below.
            oTrabajadorListado.IsBaja = ultimaFicha.DatosContrato.FechaBaja.HasValue && ultimaFicha.DatosContrato.FechaBaja.Value >= fechaInicio && ultimaFicha.DatosContrato.FechaBaja.Value <= fechaFin;
            oTrabajadorListado.FechaAlta = ultimaFicha.DatosContrato.FechaAlta;
            oTrabajadorListado.FechaBaja = ultimaFicha.DatosContrato.FechaBaja;
            oTrabajadorListado.Email = ultimaFicha.DatosIdentificacion.Domicilio.Email;

            oTrabajadorListado.TrabajadorNoResidente = ultimaFicha.DatosIrpf.TrabajadorNoResidente;

            return oTrabajadorListado;
        }

        #endregion Exportaciones

        #endregion Métodos Privados
    }
}
