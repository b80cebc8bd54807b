/*
 * Builds the company list for a SILTRA draft request and then the request itself. ObtenerEmpresas
 * reads payrolls for an authorised system user and a period, drops companies the current user may
 * not access, and yields one selectable entry per contribution account. GenerarFichero takes those
 * entries back and keeps the selected, accessible ones. It turns them into request entities with
 * their company and regime and hands them to the domain factory. The base class's Guardar then
 * stores the result and returns its code.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public class FicheroSolicitudBorradorService : FicheroSiltraService, IFicheroSolicitudBorradorService
    {
        public FicheroSolicitudBorradorService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
            : base(repositoryFactory, typeAdapter)
        { }

        /// <summary>
        /// Returns an empty sequence when ObtenerSueldos yields null; otherwise the list is sorted
        /// by the company's sort code and then by account.
        /// </summary>
        public virtual IEnumerable<EmpresaSolicitudBorradorDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            IList<EmpresaSolicitudBorradorDto> lSolicitudes = new List<EmpresaSolicitudBorradorDto>();

            IQueryable<Sueldo> nominas = ObtenerSueldos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion);

            if (nominas != null)
            {
                lSolicitudes = new List<EmpresaSolicitudBorradorDto>();

                // Company ids are gathered from every payroll, duplicates included, so access is
                // checked in one call rather than once per payroll inside the loop.
                IList<int> lEmpresaWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(nominas.Select(x => x.Empresa.Id).ToList());
                foreach (Sueldo nomina in nominas)
                {
                    if (lEmpresaWithoutAccess.Any(x => x == nomina.Empresa.Id))
                        continue;

                    // The account is the key for de-duplication. If two payrolls share an account,
                    // only the first reaches the list, projected from that payroll's company. A
                    // second account for the same company gives a second entry.
                    string Ccc = nomina.CccFicheroBases();
                    if (!lSolicitudes.Where(e => e.CodigoCuentaCotizacion == Ccc).Any())
                    {
                        // No se muestran regimenes especiales en la lista para ser seleccionado para el borrador SILTRA.
                        if (nomina.RegimenFicheroBases() != "0138")
                        {
                            EmpresaSolicitudBorradorDto solicitud = nomina.EmpresaLaboral.ProjectedAs<EmpresaSolicitudBorradorDto>();
                            solicitud.CodigoCuentaCotizacion = Ccc;
                            lSolicitudes.Add(solicitud);
                        }
                    }
                }
            }

            return lSolicitudes.OrderBy(e => e.CodigoEmpresaSorted).ThenBy(e => e.CodigoCuentaCotizacion);
        }

        /// <summary>
        /// Entries not marked Seleccionado, or whose company the user cannot access, are skipped
        /// without error; the access check only asks about selected ids.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion,
            IList<EmpresaSolicitudBorradorDto> empresas, bool solicitudRecepcionRNT, bool aceptarBasesMesAnterior = true)
        {
            string codigoCorte = "";
            AutorizadoSistemaRed autorizadoSistemaRed = repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId);

            #region obtener empresas seleccionadas
            IList<EmpresaSolicitudBorrador> lEmpresasSolicitud = new List<EmpresaSolicitudBorrador>();
            IList<int> lEmpresaWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(empresas.Where(e => e.Seleccionado).Select(e => e.Id).ToList());
            foreach (EmpresaSolicitudBorradorDto empresa in empresas)
            {
                if (empresa.Seleccionado && !lEmpresaWithoutAccess.Any(x => x == empresa.Id))
                {
                    EmpresaSolicitudBorrador empresaSolicitudBorrador = empresa.ProjectedAs<EmpresaSolicitudBorrador>(typeAdapter);
                    // The company is reloaded by id, so the entity refers to the stored company
                    // rather than to data carried in the DTO.
                    empresaSolicitudBorrador.Empresa = repositoryFactory.GetById<EmpresaLaboral>(empresa.Id);
                    // The request's account carries the company's regime, as the calculation and per-worker requests read it.
                    empresaSolicitudBorrador.Regimen = empresaSolicitudBorrador.Empresa.ObtenerRegimen();
                    lEmpresasSolicitud.Add(empresaSolicitudBorrador);
                }
            }
            #endregion obtener empresas seleccionadas

            // The factory receives the list even when it is empty; the request's dates, settlement
            // type and both flags come straight from the caller.
            FicheroSolicitudBorrador ficheroSolicitudBorrador = FicheroSolicitudBorradorFactory.CreateFicheroSolicitudBorrador(autorizadoSistemaRed, fechaInicio,
                                                                    fechaFin, liquidacion, solicitudRecepcionRNT, aceptarBasesMesAnterior, lEmpresasSolicitud);

            // The request's XML is passed back to the caller, which writes the file.
            codigoCorte = Guardar<FicheroSolicitudBorrador>(ficheroSolicitudBorrador, referenciaExterna);

            return codigoCorte;
        } 
    }
}
