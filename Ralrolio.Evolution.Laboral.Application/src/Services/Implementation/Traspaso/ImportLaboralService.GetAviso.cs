/*
 * Builds one warning string for a worker row being imported by checking it against the stored
 * companies, work centres, agreements and the worker's existing records. Each failed check appends
 * its own sentence with no separator, and an empty result means every check passed. The centre and
 * agreement checks run only when the company code exists. The start-date check and the
 * previous-record check always run.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{

    public partial class ImportLaboralService : Evolution.Laboral.Application.Services.Interfaces.Traspaso.IImportEmpresaLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public string GetAviso(TrabajadorListadoDto t)
        {
            var aviso = string.Empty;
            if (RepositoryFactory.GetAll<Evolution.Domain.Entities.Empresas.Empresa>().Any(x => x.Codigo == t.CodigoEmpresa) == false)
                aviso += $"No existe ninguna empresa con el código {t.CodigoEmpresa}.";
            else
            {
                // Puts each matching company's main centre ahead of its other centres in one flat
                // sequence. The query is deferred, so each later use of centros runs it again.
                var centros = RepositoryFactory.GetAll<EmpresaLaboral>()
                                           .Where(x => x.Empresa.Codigo == t.CodigoEmpresa)
                                           .Select(x => new List<Centro> { x.MainCentro }.Concat(x.Centros))
                                           .SelectMany(x => x);
                if (centros.Any(x => x.Codigo == t.CodigoCentro) == false)
                    aviso += $"No existe ningún centro con el código {t.CodigoCentro}.";
                else if (string.IsNullOrEmpty(t.ConvenioCodigoAnyo) == false)
                {
                    // For example, "123-2020" splits into "123" and "2020". A value without a
                    // dash, or with more than one dash, adds no warning at all.
                    string[] convenioString = t.ConvenioCodigoAnyo.Split('-');
                    if (convenioString.Length == 2)
                    {
                        // First looks for an agreement whose code equals the first part and whose
                        // year equals the second. The check above has already shown that a centre
                        // with this code exists.
                        var convenio = centros.Where(y => y.Codigo == t.CodigoCentro)
                        .FirstOrDefault().Convenios
                        .Where(x => x.Codigo == convenioString[0]
                        && x.Anyo == convenioString[1]).FirstOrDefault();
                        if (convenio == null)
                        {
                            // The fallback compares only the code, and it compares it against the
                            // second part, ignoring the year.
                            convenio = centros.Where(y => y.Codigo == t.CodigoCentro)
                            .FirstOrDefault().Convenios
                            .Where(x => x.Codigo == convenioString[1]).FirstOrDefault();
                            if (convenio == null)
                                aviso += $"No existe convenio con los datos {t.ConvenioCodigoAnyo}.";
                        }
                    }
                }
                else
                {
                    // Reached only when the company and centre exist but the agreement text is
                    // null or empty.
                    aviso += "Convenio no informado.";
                }
            }
            if (t.FechaAlta.HasValue == false)
            {
                aviso += "Fecha de alta no informada.";
            }

            // Looks up an existing worker with the same company code and worker code, skipping
            // workers that have no company.
            var trabajador = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                                              .Where(x => x.Empresa != null && x.Empresa.Empresa.Codigo == t.CodigoEmpresa
                                                                            && x.CodigoTrabajador == t.CodigoTrabajador)
                                              .FirstOrDefault();

            if (trabajador != null)
            {
                // The worker's latest record is the one with the highest Numero.
                var ultimaFicha = trabajador.Fichas.OrderBy(x => x.Numero).LastOrDefault();
                if (ultimaFicha != null)
                {
                    // A latest record with no end date is flagged on its own. Otherwise the start
                    // date is compared only when it is present, using EndOfDay of the end date
                    // against StartOfDay of the start date.
                    if (ultimaFicha.DatosContrato.FechaBaja.HasValue == false)
                        aviso += $"La ficha número: {ultimaFicha.Numero} no tiene fecha de baja.";
                    else if (t.FechaAlta.HasValue && ultimaFicha.DatosContrato.FechaBaja.Value.EndOfDay() > t.FechaAlta.Value.StartOfDay())
                        aviso += "La fecha de alta debe ser mayor a la fecha de baja de la ficha anterior.";
                }
            }

            // The result is an empty string when no check failed.
            return aviso;
        }
    }

}
