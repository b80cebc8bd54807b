/*
 * Saves a payroll entity through the repository factory and looks up the file record (Ficha) that
 * a payroll belongs to, returning it as an application DTO.
 */
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using static Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas.NominasServiceDelegates;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using AutoMapper;
using Ralrolio.Core.Domain.Entities;
using System.Linq.Expressions;
using System.Data.Entity.Infrastructure;
using AutoMapper.QueryableExtensions.Impl;

using BaseObject = Ralrolio.Core.Domain.Entities.BaseObject;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

    public partial class NominasService
    {
        #region Events
        public event NominaCalculada OnNominaCalculada;
        #endregion


        public void SaveNomina(Nomina nomina)
        {
            // A null payroll or a missing repository factory makes the call do nothing; nothing is
            // thrown and the caller gets no signal that nothing was saved.
            if (nomina != null && RepositoryFactory != null)
            {
                RepositoryFactory.SaveOrUpdate(nomina);
            }
        }

        public Application.Dto.Trabajadores.FichaDto GetFichaOfNomina(NominaDto nomina)
        {
            // The query filters on the DTO's Id and projects straight to the Ficha navigation, so
            // only that related record is read; nomina must not be null because its Id is read to
            // build the filter. FirstOrDefault gives null when no payroll has that Id.
            var ficha = RepositoryFactory.GetAll<Nomina>().Where(n => n.Id == nomina.Id).Select(n => n.Ficha).FirstOrDefault();

            if (ficha == null)
            {
                return null;
            }

            // The entity is mapped to the application FichaDto through the service's TypeAdapter.
            return ficha.ProjectedAs<Application.Dto.Trabajadores.FichaDto>(TypeAdapter);
        }        
    }
}
