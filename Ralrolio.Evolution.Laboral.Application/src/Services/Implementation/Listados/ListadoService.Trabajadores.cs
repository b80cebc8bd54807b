using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        /// <summary>
        /// The workers of the centres in the month of periodo. With the flag, workers who left
        /// earlier are listed too: the window then starts a hundred years back, as in the arrears
        /// and bonus listings.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodo, bool visualizarTrabajadoresConFechaDeBaja = false)
        {
            var fechaInicio = visualizarTrabajadoresConFechaDeBaja ? periodo.AddYears(-100).StartOfYear() : periodo.StartOfMonth();
            return GetTrabajadores(centros, fechaInicio, periodo.EndOfMonth(), false, false);
        }

        /// <summary>
        /// The workers of the centres with any pay document calculated in the range.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConCalculos(IList<CentroListadoDto> centros, DateTime fechaInicio, DateTime fechaFin)
        {
            var trabajadores = GetTrabajadores(centros, fechaInicio, fechaFin, false, false);
            var idsTrabajadores = trabajadores.Select(t => t.Id).ToList();
            var idsConCalculos = RepositoryFactory.GetAll<Sueldo>()
                .Where(x => x.FechaInicio <= fechaFin && x.FechaFin >= fechaInicio && idsTrabajadores.Contains(x.Trabajador.Id))
                .Select(x => x.Trabajador.Id).Distinct().ToList();
            return trabajadores.Where(t => idsConCalculos.Contains(t.Id)).ToList();
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConFiniquito(CentroListadoDto centro, DateTime periodo)
        {
            IList<CentroListadoDto> centros = new List<CentroListadoDto>();
            if (centro != null)
                centros.Add(centro);
            return GetTrabajadoresConFiniquito(centros, periodo);
        }

        /// <summary>
        /// The workers of the centres with a payslip carrying a settlement receipt in the month of
        /// periodo.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConFiniquito(IList<CentroListadoDto> centros, DateTime periodo)
        {
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = periodo.EndOfMonth();
            var trabajadores = GetTrabajadores(centros, periodo);
            var idsTrabajadores = trabajadores.Select(t => t.Id).ToList();
            var idsConFiniquito = RepositoryFactory.GetAll<Nomina>()
                .Where(x => x.FechaInicio <= fechaFin && x.FechaFin >= fechaInicio && x.ReciboFiniquito != null && idsTrabajadores.Contains(x.Trabajador.Id))
                .Select(x => x.Trabajador.Id).Distinct().ToList();
            return trabajadores.Where(t => idsConFiniquito.Contains(t.Id)).ToList();
        }

        /// <summary>
        /// The workers of the centres with an advance starting in the month of periodo.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConAnticipos(IList<CentroListadoDto> centros, DateTime periodo)
        {
            var trabajadores = GetTrabajadores(centros, periodo);
            var idsTrabajadores = trabajadores.Select(t => t.Id).ToList();
            var idsConAnticipos = RepositoryFactory.GetAll<Anticipo>()
                .Where(x => x.Trabajador != null && idsTrabajadores.Contains(x.Trabajador.Id)
                            && x.FechaInicio.Year == periodo.Year && x.FechaInicio.Month == periodo.Month)
                .Select(x => x.Trabajador.Id).Distinct().ToList();
            return trabajadores.Where(t => idsConAnticipos.Contains(t.Id)).ToList();
        }

        /// <summary>
        /// The advances of the workers starting in the month of periodo that are deducted from the
        /// payslip or from the extra pay, as tipoAnticipo says, one receipt each.
        /// </summary>
        public IList<ReciboAnticipoDto> GetDatosReciboAnticipo(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoAnticipoEnum tipoAnticipo)
        {
            var recibos = new List<ReciboAnticipoDto>();
            foreach (var trabajador in trabajadores)
            {
                var anticipos = RepositoryFactory.GetAll<Anticipo>()
                    .Where(x => x.Trabajador != null && x.Trabajador.Id == trabajador.Id
                                && x.FechaInicio.Year == periodo.Year && x.FechaInicio.Month == periodo.Month)
                    .ToList()
                    .Where(x => tipoAnticipo == TipoAnticipoEnum.TipoAnticipoEnum_PagaExtra ? x.DescontarPagaExtra : x.DescontarNomina);
                foreach (var anticipo in anticipos)
                {
                    recibos.Add(new ReciboAnticipoDto
                    {
                        NombreTrabajador = trabajador.NombreCompleto,
                        DniTrabajador = trabajador.NifCif,
                        NombreEmpresa = trabajador.NombreEmpresa,
                        CifEmpresa = trabajador.CifEmpresa,
                        ImporteAnticipo = anticipo.ImporteTotal.ToString("###,###,###,##0.00")
                    });
                }
            }
            return recibos;
        }

        /// <summary>
        /// Of the given records, those whose leaving data ask for the settlement letter.
        /// </summary>
        public IList<int> GetIfFichasConCartaFiniquito(IList<int> idsFichas)
        {
            return RepositoryFactory.GetAll<Ficha>()
                .Where(x => idsFichas.Contains(x.Id) && x.DatosContrato.DatosBaja != null && x.DatosContrato.DatosBaja.ImprimirCartaDeFiniquitos)
                .Select(x => x.Id).ToList();
        }

        /// <summary>
        /// Of the given records, those whose settlement letter includes the payslip.
        /// </summary>
        public IList<int> GetFichasConIncluirNominaEnCartaFiniquito(IList<int> idsFichas)
        {
            return RepositoryFactory.GetAll<Ficha>()
                .Where(x => idsFichas.Contains(x.Id) && x.DatosContrato.DatosBaja != null && x.DatosContrato.DatosBaja.IncluirNominaEnCartaFiniquito)
                .Select(x => x.Id).ToList();
        }

        /// <summary>
        /// The professionals with an invoice of the companies settled in the range, one row each.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresProfesionales(IList<EmpresaLaboralListadoDto> empresasLaborales, DateTime SelectedFechaInicio, DateTime SelectedFechaFin)
        {
            var idsEmpresas = empresasLaborales.Select(x => x.IdEmpresaOriginal).ToList();
            var facturas = RepositoryFactory.GetAll<FacturaProfesional>()
                .Where(x => idsEmpresas.Contains(x.Empresa.Id) && x.FechaLiquidacion >= SelectedFechaInicio && x.FechaLiquidacion <= SelectedFechaFin)
                .ToList();

            return facturas.GroupBy(x => x.Profesional.Id)
                .Select(grupo => grupo.First())
                .Select(factura => new TrabajadorListadoDto
                {
                    Id = factura.Profesional.Id,
                    Nombre = factura.Profesional.Nombre,
                    Apellido = factura.Profesional.Apellido,
                    SegundoApellido = factura.Profesional.SegundoApellido,
                    NombreTrabajador = factura.Profesional.NombreCompleto,
                    NifCif = factura.Profesional.NifCif,
                    FechaNacimiento = factura.Profesional.FechaNacimiento,
                    IdEmpresa = factura.Empresa.Id,
                    CodigoEmpresa = factura.Empresa.Codigo,
                    NombreEmpresa = factura.Empresa.NombreEmpresa,
                    CifEmpresa = factura.Empresa.NifCif,
                    IsProfesional = true
                })
                .OrderBy(x => x.CodigoEmpresa).ThenBy(x => x.NombreTrabajador)
                .ToList();
        }
    }
}
