using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina, Ralrolio.Evolution.Laboral.Application.Dto.Nominas.NominaDto>, INominasService
    {
        /// <summary>
        /// Elimina la nomina indicada por parametro
        /// llama a la lógica de calculo de nomina
        /// </summary>
        /// <param name="idNomina">Identificador de la Nomina a eliminar</param>
        public void EliminarNominas(int? idNomina)
        {
            // A null id does nothing, so the call never fails for a missing identifier.
            if (idNomina.HasValue)
            {
                var nomina = RepositoryFactory.GetById<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina>(idNomina.Value);
                // Deletion runs through the payroll calculation logic, not the repository, and
                // always passes true.
                CalculoNominaService.EliminarNomina(nomina, true);
            }
        }

        public void EliminarDatosFiniquito(int idDatosFiniquito)
        {
            var datosFiniquito = RepositoryFactory.GetById<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.DatosFiniquito>(idDatosFiniquito);
            CalculoNominaService.EliminarDatosFiniquito(datosFiniquito);
        }

        /// <summary>
        /// Elimina la nomina interna del calculo
        /// llama a la lógica de calculo de calculo
        /// </summary>
        /// <param name="nomina">Nomina a eliminar</param>
        public void EliminarNomina(NominaDto nomina)
        {
            var nominaDominio = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>().Where(n => n.Id == nomina.Id).FirstOrDefault();
            
            // An unknown Id is ignored quietly, while EliminarNominas passes whatever GetById
            // returns straight on.
            if(nominaDominio!=null) CalculoNominaService.EliminarNomina(nominaDominio, true);
        }
        
        /// <summary>
        /// Obtiene el dto con los datos del calculo de la nomina dada
        /// </summary>
        /// <param name="idNomina">Identificador de la nomina</param>
        /// <returns>Datos DTO del calculo de la nomina dada</returns>
        public DatosCalculoNominaDto GetDatosCalculoNominaFromNomina(int? idNomina)
        {
            if (!idNomina.HasValue)
                return null;

            var datosCalculo = RepositoryFactory
                                    .GetAll<Domain.Entities.Nominas.Nomina>()
                                    .Where(n => n.Id == idNomina.Value)
                                    .Select(n => n.DatosCalculoNomina)
                                    .FirstOrDefault();
            // Yields null both when the payslip has no DatosCalculoNomina and when no payslip
            // matches the id.
            return datosCalculo == null ? null : datosCalculo.ProjectedAs<DatosCalculoNominaDto>(TypeAdapter);
        }

        /// <summary>
        /// Obtiene la descripcion que debe mostrar cualquier ficha de nominas
        /// 
        /// ej : Ficha 35 Desde : 17/06/2013
        /// </summary>
        /// <param name="idNomina">Identificador de la nomina</param>
        /// <returns>Descripcion de la ficha de la nomina dada</returns>
        public String GetDescripcionDeFichaDeNomina(int? idNomina)
        {
            if (!idNomina.HasValue)
                return string.Empty;

            // Projects only the contract dates and the ficha number, so the query does not load
            // the whole payslip graph.
            var ficha = RepositoryFactory
                                    .GetAll<Domain.Entities.Nominas.Nomina>()
                                    .Where(n => n.Id == idNomina.Value)
                                    .Select(n => new
                                                    {
                                                        FechaAlta = n.Ficha.DatosContrato.FechaAlta,
                                                        FechaBaja = n.Ficha.DatosContrato.FechaBaja,
                                                        Numero = n.Ficha.Numero
                                                    })
                                    .FirstOrDefault();
            // Returns an empty string, not null, when the id matches no payslip, the same as for a
            // null id.
            if (ficha == null)
                return string.Empty;
            // The label is "{Ficha} {Numero}: {Desde} {FechaAlta} {Hasta} {FechaBaja}", with dates
            // as dd/MM/yyyy. Without an end date the last two slots are empty, so the text ends in
            // two spaces, e.g. "Ficha 35: Desde 17/06/2013  ". FechaAlta is read with .Value, so a
            // contract with no start date throws here.
            return string.Format("{0} {1}: {2} {3} {4} {5}", ResourceProviderFactory.TranslateLabel("Ficha")
                                                           , ficha.Numero
                                                           , ResourceProviderFactory.TranslateLabel("Desde")
                                                           , ficha.FechaAlta.Value.ToString("dd/MM/yyyy")
                                                           , ficha.FechaBaja.HasValue ? ResourceProviderFactory.TranslateLabel("Hasta") : string.Empty
                                                           , ficha.FechaBaja.HasValue ? ficha.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
        }

        /// <summary>
        /// Graba los datos del calculo de nomina que recibe el metodo
        /// </summary>
        /// <param name="datosCalculoNomina">Datos del calculo de nomina que se quiere grabar</param>
        /// <returns>Datos del calculo de nomina grabados</returns>
        public DatosCalculoNominaDto SaveDatosCalculoNomina(DatosCalculoNominaDto datosCalculoNomina)
        {
            // FirstOrDefault gives null when no DatosCalculoNomina has this Id, and that null goes
            // straight into the copy and save.
            var datosCalculoNominaToModificar = RepositoryFactory.GetAll<DatosCalculoNomina>()
                                                                 .Where(d => d.Id == datosCalculoNomina.Id)
                                                                 .FirstOrDefault();
            // The third argument is passed as false to the replicator. The result is reassigned,
            // so the saved entity is whatever the replicator returns, not necessarily the instance
            // loaded above.
            datosCalculoNominaToModificar = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<DatosCalculoNomina, DatosCalculoNominaDto>(datosCalculoNominaToModificar, datosCalculoNomina, false);
            
            RepositoryFactory.SaveOrUpdate(datosCalculoNominaToModificar);
            // Returns the DTO that came in, not a projection of the saved entity, so values set
            // while saving are not sent back to the caller.
            return datosCalculoNomina;
        }
    } 
}
