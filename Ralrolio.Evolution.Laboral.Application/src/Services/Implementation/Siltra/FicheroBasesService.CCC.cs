/*
 * Resolves contribution account codes (CCC) for Siltra bases work: it finds a company's business
 * name from a CCC and fills in empty CCCs on worker DTOs. The name lookup checks each company's
 * main centre and its other centres. The worker step loads, in one query, only the workers whose
 * DTO lacks a CCC. It then picks a record per worker and lets the worker entity work out the code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService
    {
        public string GetNombreEmpresaByCCC(string ccc)
        {
            // If several companies hold the code, the first row returned wins.
            var razonSocial = repositoryFactory.GetAll<EmpresaLaboral>()
                .Where(e => e.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion.Any(x => x.Codigo == ccc)
                || e.Centros.Any(c => c.ConfiguracionSeguridadSocial.CuentasCotizacion.ToList().Any(x => x.Codigo == ccc)))
                .Select(e => e.Empresa.RazonSocial).FirstOrDefault();
            // An unmatched or blank name becomes a label, e.g. "123" gives "Empresa 123".
            if (string.IsNullOrEmpty(razonSocial))
                razonSocial = "Empresa " + ccc;

            return razonSocial;
        }

        public void LoadCCCTrabajadores(IList<TrabajadorBasesDto> trabajadores, DateTime fechaInicio, DateTime fechaFin)
        {
            // Nothing is done for a null or empty list, or when every DTO already has a CCC.
            if (trabajadores != null && trabajadores.Count > 0 && trabajadores.Any(x => string.IsNullOrEmpty(x.CCC)))
            {
                var idsTrabajadores = trabajadores.Where(x => string.IsNullOrEmpty(x.CCC)).Select(x => x.Id).ToList();
                IList<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Trabajador> trabs = repositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Trabajador>()
                    .Where(x => idsTrabajadores.Contains(x.Id)).ToList();

                foreach (var t in trabajadores)
                {
                    if (string.IsNullOrEmpty(t.CCC))
                    {
                        var trabajador = trabs.Where(x => x.Id == t.Id).FirstOrDefault();

                        if (trabajador != null)
                        {
                            // Takes the highest-numbered record returned for the period and falls
                            // back to the worker's last record.
                            var ficha = trabajador.GetFichasEnMismoMes(fechaInicio, fechaFin).OrderBy(x => x.Numero).LastOrDefault();

                            if (ficha == null)
                                ficha = trabajador.UltimaFicha();
                            if (ficha != null)
                            {
                                // DTOs with no stored worker or no record keep their empty CCC.
                                t.CCC = trabajador.CccBases(ficha, fechaInicio, fechaFin);
                            }
                        }
                    }
                }
            }
        }
    }
}
