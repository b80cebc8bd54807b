/*
 * Worker and company lookups for the listing service. Each method queries
 * RepositoryFactory.GetAll, filters by id, projects only the needed fields, and then takes the
 * first match or builds a list. None of them share state other than the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService:IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        #region Properties


        #endregion
        #region Public Methods


        /// <summary>
        /// Dado un id de trabajador busca y devuelve su correo electronico
        /// </summary>
        public string GetEmailTrabajador(int IdFicha)
        {
            string email;

            email = string.Empty;

            // The string.Empty set above is overwritten here. When no Ficha has this id,
            // FirstOrDefault gives null, so callers receive null rather than an empty string.
            var val = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == IdFicha).Select(f => f.DatosIdentificacion.Domicilio.Email).FirstOrDefault();

            email = val;
            
            return email;
        }
        /// <summary>
        /// Dado un id de empresa busca y devuelve su correo electronico
        /// </summary>
        public string GetEmailEmpresa(int IdEmpresa)
        {
            string email;

            email = string.Empty;

            // Works like the worker lookup, with the fiscal address email of the Empresa. A
            // missing company yields null.
            var val = RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>().Where(f => f.Id == IdEmpresa).Select(e => e.DomicilioFiscal.Email).FirstOrDefault();

            email = val;

            return email;
        }

        /// <summary>
        /// Returns the company's workers who have at least one record in force during the range.
        /// For March 1–31, a record hired February 15 with leave on March 1 counts, and one that
        /// left February 28 does not. A record with no FechaAlta never counts.
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadores(int idEmpresa, DateTime fechaInicio, DateTime fechaFin)
        {

            // Employees of the company with a record in force at some day of the range, both ends
            // inclusive: hired on or before fechaFin and not left before fechaInicio.
            var resultado = RepositoryFactory.GetAll<Trabajador>().Where(x => x.EmpresaId == idEmpresa
                && x.Fichas.Any(f => f.DatosContrato.FechaAlta.HasValue && f.DatosContrato.FechaAlta.Value <= fechaFin
                    && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja >= fechaInicio)));

            // Each worker appears once, even if several records match, because Any only filters
            // Trabajador rows. No OrderBy is applied, so the order is whatever the repository
            // returns.
            return resultado
                .Select(x => new TrabajadorListDto
                {
                    Id = x.Id,
                    Nombre = x.Nombre,
                    Apellido = x.Apellido,
                    SegundoApellido = x.SegundoApellido,
                    CodigoTrabajador = x.CodigoTrabajador

                }).ToList();
        }

        public TrabajadorListDto GetTrabajadorList(int idTrabajador)
        {

            // Zero or negative ids return null without querying. A positive id that matches
            // nothing also gives null through FirstOrDefault.
            if (idTrabajador > 0)
            {
                var resultado = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Id == idTrabajador);
                var retorno = resultado.Select(t => new TrabajadorListDto
                {
                    Id = t.Id,
                    Nombre = t.Nombre,
                    Apellido = t.Apellido,
                    SegundoApellido = t.SegundoApellido,
                    CodigoTrabajador = t.CodigoTrabajador
                }).FirstOrDefault();

                return retorno;
            }
            else return null;
        }
        #endregion

    }
}
