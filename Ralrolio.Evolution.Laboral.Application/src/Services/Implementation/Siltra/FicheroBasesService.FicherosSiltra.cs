/*
 * Partial part of the Siltra bases-file service that picks the salaries eligible for a draft
 * request, flattens their tramos, and reads the company's Siltra installation directory. It also
 * records confirmed RNT draft reply files without storing one twice, and lists the bases files
 * sent in a month range as display DTOs. Data access goes through the shared repositoryFactory.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AutoMapper;
    using Dto.Contratos;
    using Dto.Listados;
    using Dto.Nominas;
    using Dto.Siltra;
    using Evolution.Application.Dto.Empresas;
    using Interfaces.Siltra;
    using Domain.Entities.Empresas;
    using Domain.Entities.Listados;
    using Laboral.Domain.Entities.Nominas;
    using Domain.Entities.Siltra;
    using Domain.Entities.Tramos;
    using Domain.Factories.Listados;
    using Core.Application.Dto.Base;
    using Core.Domain.Entities;
    using Core.Infraestructure.CrossCutting.Dependency;
    using Core.Infraestructure.CrossCutting.Scope;
    using Core.Infraestructure.Utils;

    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService
    {
        #region Metodos privados

        /// <summary>
        /// Obtén los sueldos calculados para el fichero de bases
        /// </summary>
        private IList<TSueldo> GetSueldosSolicitudBorrador<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Sueldo
        {
            IList<TSueldo> resultado = new List<TSueldo>();

            // Each salary is tested in input order, and the result keeps that order.
            foreach (var sueldo in sueldos)
            {
                // A salary is kept only when it has no temporary incapacity and no training hours,
                // and one of three holds: it is a training worker, a clergy worker, or a
                // MarZonaGrupo-regime worker whose work centre lacks the continuous-training bonus
                // at the salary's start date for the employer's affiliation number. The nullable
                // flags must hold values, because .Value is read directly.
                if ((sueldo.EsTrabajadorFormacion.Value || sueldo.EsTrabajadorClero.Value || (sueldo.Trabajador.EsRegimenMarZonaGrupo(sueldo.Ficha) && !sueldo.Ficha.DatosIdentificacion.CentroTrabajo.TieneBonificacionFormacionContinua(sueldo.FechaInicio, sueldo.NumeroAfiliacionSeguridadSocialEmpresa)))
                    && !sueldo.TieneIncapacidadTemporal.Value
                    && !sueldo.TieneHorasFormacion.Value)
                {
                    resultado.Add(sueldo);
                }
            }

            return resultado;
        }


        /// <summary>
        /// Concatenates every salary's tramos in salary order, without removing duplicates.
        /// </summary>
        private List<Tramo> GetTramos<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Sueldo
        {
            var resultado = new List<Tramo>();
            foreach (var sueldo in sueldos)
            {
                resultado.AddRange(sueldo.Tramos);
            }
            return resultado;
        }

        /// <summary>
        /// Despite its region, this method is public. It returns the installation directory of the
        /// main centre's authorised agent for the first EmpresaLaboral matching the company id, or
        /// an empty string when there is none.
        /// </summary>
        public string GetRutaSiltra(EmpresaDto empresa)
        {
            AutorizadoSistemaRed dirInstSiltra = null;

            dirInstSiltra = repositoryFactory.GetAll<EmpresaLaboral>()
                .Where(e => e.Empresa.Id == empresa.Id)
                .Select(e => e.MainCentro.ConfiguracionSeguridadSocial.AutorizadoSistemaRed)
                .FirstOrDefault();

            if (dirInstSiltra == null)
                return string.Empty;
            else
                return dirInstSiltra.DirectorioInstalacionSiltra;

        }
        #endregion

        #region Metodos públicos
        public void ConfirmarFicherosRNTBorrador(IList<string> ficheros)
        {
            // An empty or null list does nothing.
            if (ficheros == null || ficheros.Count == 0) return;

            IList<string> ficherosYaConfirmados = GetFicherosRNTBorradorConfirmados(ficheros);

            // Names already confirmed are skipped. When none are confirmed, the input list is used
            // as is, so a name repeated in the input is saved once per occurrence.
            IList<string> ficherosConf = ficherosYaConfirmados != null && ficherosYaConfirmados.Count != 0
                ? ficheros.Where(f => !ficherosYaConfirmados.Contains(f)).ToList()
                : ficheros;

            foreach (var f in ficherosConf)
            {
                // One new draft record is built from each remaining reply file name and saved.
                FicheroRNTBorrador ficheroRNT = FicheroRNTBorradorFactory.CreateFicheroRNTBorrador(f);

                repositoryFactory.SaveOrUpdate(ficheroRNT);
            }
        }

        /// <summary>
        /// Returns the subset of the given names that already have a confirmed draft record. A
        /// record that exists but is unconfirmed does not count.
        /// </summary>
        public IList<string> GetFicherosRNTBorradorConfirmados(IList<string> ficheros)
        {
            if (ficheros == null || ficheros.Count == 0) return new List<string>();

            var ficherosConfirmados = repositoryFactory.GetAll<FicheroRNTBorrador>()
                .Where(f => f.Confirmado && ficheros.Contains(f.FicheroRespuesta))
                .Select(f => f.FicheroRespuesta)
                .ToList();

            return ficherosConfirmados;
        }

        /// <summary>
        /// The bounds are widened to whole months. For example, a start of 15 March becomes 1 March
        /// at start of day. An end of 10 April becomes 1 April, then 1 May, then 30 April at end of
        /// day. A missing bound leaves that side open.
        /// </summary>
        public IList<ConsultaEnviosRealizadosFicherosBasesDto> GetFicherosBasesEnviados(DateTime? periodoInicio, DateTime? periodoFin)
        {
            var resultado = new List<ConsultaEnviosRealizadosFicherosBasesDto>();

            DateTime fechaInicio;
            DateTime fechaFin;
            if (periodoInicio != null)
            {
                fechaInicio = new DateTime(periodoInicio.Value.Year, periodoInicio.Value.Month, 1).StartOfDay();
            }
            else
            {
                fechaInicio = DateTime.MinValue;
            }
            if (periodoFin != null)
            {
                var f = new DateTime(periodoFin.Value.Year, periodoFin.Value.Month, 1);
                f = f.AddMonths(1);
                fechaFin = f.AddDays(-1).EndOfDay();
            }
            else
            {
                fechaFin = DateTime.MaxValue;
            }
          
            var ficherosEnviados = repositoryFactory.GetAll<FicheroBasesEnviado>()
                .Where(x => x.FechaEnvio >= fechaInicio && x.FechaEnvio <= fechaFin)
                .ToList();

            // The null and count check only skips the loop, so an empty list is returned when
            // nothing matches.
            if (ficherosEnviados != null && ficherosEnviados.Count > 0)
            {
                // Sent files are listed newest first.
                foreach (var ficheroEnviado in ficherosEnviados.OrderByDescending(x => x.FechaEnvio))
                {
                    var ficheroEnviadoResultado = new ConsultaEnviosRealizadosFicherosBasesDto();
                    ficheroEnviadoResultado.Id = ficheroEnviado.Id;
                    ficheroEnviadoResultado.NumReferencia = ficheroEnviado.NumReferencia;
                    ficheroEnviadoResultado.FechaEnvio = ficheroEnviado.FechaEnvio.ToString("dd/MM/yyyy");
                    ficheroEnviadoResultado.HoraEnvio = ficheroEnviado.FechaEnvio.ToString("HH:mm:ss");

                    ficheroEnviadoResultado.Lineas = new List<LineaConsultaEnviosRealizadosFicherosBasesDto>();
                    // Lines are sorted by company code, then worker code, both with CustomSort,
                    // then by newest period.
                    foreach (var trabajador in ficheroEnviado.TrabajadoresEnviados.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(x => x.CodigoTrabajador, new CustomSort()).ThenByDescending(x => x.Periodo))
                    {
                        var lineaResultado = new LineaConsultaEnviosRealizadosFicherosBasesDto();
                        lineaResultado.Id = trabajador.Id;
                        lineaResultado.Empresa = string.Format("{0} - {1}", trabajador.CodigoEmpresa, trabajador.NombreEmpresa);
                        lineaResultado.Trabajador = string.Format("{0} - {1}", trabajador.CodigoTrabajador, trabajador.NombreTrabajador);
                        lineaResultado.Liquidacion = trabajador.TipoLiquidacion.ToString();
                        // "MMMM yyyy" writes the month name in the current culture.
                        lineaResultado.Periodo = trabajador.Periodo.ToString("MMMM yyyy");

                        ficheroEnviadoResultado.Lineas.Add(lineaResultado);
                    }

                    resultado.Add(ficheroEnviadoResultado);
                }
            }

            return resultado;
        }

        #endregion
    }
}
