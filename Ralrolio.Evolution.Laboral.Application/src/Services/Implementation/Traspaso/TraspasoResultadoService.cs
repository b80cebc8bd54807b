/*
 * Builds and reads the result records of an import for companies, work centres and workers. Stored
 * records can be listed in full or filtered by which codes they carry. The validation methods turn
 * entities into DTOs, call GetValidate on them, and for each DTO that has errors build a result
 * DTO marked "REVISAR", with its Error text built by BuildErrorMessage. The single-item validators
 * return null for valid input, while the list methods collect only the invalid items.
 * EntityFromDto decides whether a DTO becomes a new entity or is copied onto the stored one.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Domain.Entities;

    using Dto.Empresas;
    using Dto.Trabajadores;
    using Dto.Traspaso;

    using Domain.Entities.Empresas;
    using Domain.Entities.Traspaso;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Application.Services.Interfaces.Traspaso;
    using Ralrolio.Core.Application.Dto.Base;

    public class TraspasoResultadoService : BaseService<TraspasoResultado, TraspasoResultadoDto>, ITraspasoResultadoService
    {
        public TraspasoResultadoService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }

        #region Metodos
        /// <summary>
        /// A new DTO gives a new record; a stored one is loaded by Id and the DTO values are
        /// copied onto it.
        /// </summary>
        public override TraspasoResultado EntityFromDto(TraspasoResultadoDto dto)
        {
            if (dto.IsNew)
            {
                return base.EntityFromDto(dto);
            }
            else
            {
                var entity = RepositoryFactory.GetById<TraspasoResultado>(dto.Id);
                entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
                return entity;
            }      
        }

        /// <summary>
        /// Loads every stored result record with no filter and maps the whole set to DTOs.
        /// </summary>
        public IList<TraspasoResultadoDto> GetResultadoTraspasoAll()
        {
            IList<TraspasoResultado> resultadoTraspaso = this.RepositoryFactory.GetAll<TraspasoResultado>().ToList();
            IList<TraspasoResultadoDto> resultadoTraspasoDto = resultadoTraspaso.ProjectedAsCollection<TraspasoResultadoDto>(TypeAdapter);

            return resultadoTraspasoDto;
        }

          
        public IList<TraspasoResultadoDto> GetResultadoTraspasoTrabajadores()
        {

            // Any row with a worker code counts as a worker result, whatever its company or centre
            // codes hold.
            IList<TraspasoResultado> resultadoTraspaso = this.RepositoryFactory.GetAll<TraspasoResultado>().Where(x => x.CodigoTrabajador!=null).ToList();
            IList<TraspasoResultadoDto> resultadoTraspasoDto = resultadoTraspaso.ProjectedAsCollection<TraspasoResultadoDto>(TypeAdapter);

            return resultadoTraspasoDto;
        }


        public IList<TraspasoResultadoDto> GetResultadoTraspasoCentros()
        {

            // A centre row needs both a company code and a centre code and no worker code, so no
            // row is returned by both this method and GetResultadoTraspasoTrabajadores.
            IList<TraspasoResultado> resultadoTraspaso = this.RepositoryFactory.GetAll<TraspasoResultado>().Where(x => x.CodigoEmpresa != null && x.CodigoCentro != null && x.CodigoTrabajador==null).ToList();
            IList<TraspasoResultadoDto> resultadoTraspasoDto = resultadoTraspaso.ProjectedAsCollection<TraspasoResultadoDto>(TypeAdapter);

            return resultadoTraspasoDto;
        }

        /// <summary>
        /// Returns null when the centre passes validation, so callers get a result only for an
        /// invalid centre. The company code is taken from the caller, not from the centre DTO.
        /// </summary>
        public TraspasoResultadoDto ValidarCentro(CentroDto centroDto, string codigoEmpresa)
        {
            TraspasoResultadoDto resultadoTraspaso = null;

            Dictionary<string, List<string>> errores = centroDto.GetValidate();
            if (errores != null && errores.Count > 0)
            {
                resultadoTraspaso= new TraspasoResultadoDto()
                {
                    CodigoEmpresa = codigoEmpresa,
                    CodigoCentro = centroDto.Codigo,
                    Error = BuildErrorMessage(errores),
                    ExtraLog = "REVISAR"
                };
            }

            return resultadoTraspaso;
        }

        public IList<TraspasoResultadoDto> GetCentrosNoValidos()
        {
            IList<TraspasoResultadoDto> result = new List<TraspasoResultadoDto>();

            var laborales = this.RepositoryFactory.GetAll<EmpresaLaboral>();
            // Reduces each company to its Id, its code and its centres before the loop. The code
            // is read from e.Empresa.Codigo and stamped on the result of every invalid centre of
            // that company.
            var listaCentrosGet = laborales.Select(e => new { e.Id, Codigo= e.Empresa.Codigo, e.Centros }).ToList();

            foreach (var e in listaCentrosGet)
            {
                foreach (var c in e.Centros)
                {
                    // Each centre is mapped to a DTO so that the same GetValidate rules used by
                    // ValidarCentro apply here.
                    CentroDto centroDto = c.ProjectedAs<CentroDto>(TypeAdapter);

                    Dictionary<string, List<string>> errores = centroDto.GetValidate();
                    if (errores != null && errores.Count > 0)
                    {
                            TraspasoResultadoDto resultadoTraspaso = new TraspasoResultadoDto()
                            {
                                CodigoEmpresa = e.Codigo,
                                CodigoCentro = c.Codigo,
                                Error = BuildErrorMessage(errores),
                                ExtraLog = "REVISAR"
                            };
                        result.Add(resultadoTraspaso);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Like ValidarCentro, returns null when the worker is valid. The company code is read
        /// through trabajadorDto.Empresa.Empresa. The centre code is the one on the first ficha, or
        /// null when the worker has no fichas.
        /// </summary>
        public TraspasoResultadoDto ValidarTrabajador(TrabajadorDto trabajadorDto)
        {
            TraspasoResultadoDto resultadoTraspaso = null;
            
            Dictionary<string, List<string>> errores = trabajadorDto.GetValidate();
            if (errores != null && errores.Count > 0)
            {
                resultadoTraspaso = new TraspasoResultadoDto()
                {
                    CodigoEmpresa = trabajadorDto.Empresa.Empresa.Codigo,
                    CodigoCentro = trabajadorDto.Fichas.Select(f => f.CodigoCentro).FirstOrDefault(),
                    CodigoTrabajador = trabajadorDto.CodigoTrabajador,

                    Error = BuildErrorMessage(errores),
                    ExtraLog = "REVISAR"
                };
            }

            return resultadoTraspaso;
        }

        public IList<TraspasoResultadoDto> GetTrabajadoresNoValidos()
        {
            IList<TraspasoResultadoDto> result = new List<TraspasoResultadoDto>();

            // Loads every stored worker into memory. Each one is then mapped and checked with the
            // same rules as ValidarTrabajador.
            IList<Domain.Entities.Trabajadores.Trabajador> trabajadores = this.RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>().ToList();

            foreach (Domain.Entities.Trabajadores.Trabajador t in trabajadores)
            {
                TrabajadorDto trabajadorDto = t.ProjectedAs<TrabajadorDto>(TypeAdapter);

                Dictionary<string, List<string>> errores = trabajadorDto.GetValidate();
                if (errores != null && errores.Count > 0)
                {
                    TraspasoResultadoDto resultadoTraspaso = new TraspasoResultadoDto()
                    {
                        CodigoEmpresa = trabajadorDto.Empresa.Empresa.Codigo,
                        CodigoCentro = trabajadorDto.Fichas.Select(f => f.CodigoCentro).FirstOrDefault(),
                        CodigoTrabajador = trabajadorDto.CodigoTrabajador,

                        Error = BuildErrorMessage(errores),
                        ExtraLog = "REVISAR"
                    };
                    result.Add(resultadoTraspaso);
                }
            }

            return result;
        }

        /// <summary>
        /// Joins the messages of all keys into one text, in dictionary order. An empty dictionary
        /// gives an empty string.
        /// </summary>
        public string BuildErrorMessage(Dictionary<string, List<string>> errors)
        {
            string mensaje = string.Empty;

            List<string> l = errors.SelectMany(err => err.Value.ToList()).ToList();

            foreach(string s in l)
            {
                string local = s;
                // Removes one trailing period from any message longer than one character before "
                // \n" is appended, so a message does not end with two periods.
                if (s.Length > 1 && s.EndsWith("."))
                {
                    local = local.Remove(local.Length - 1, 1);
                }
                mensaje = mensaje + local+" \n";
            }

            if (!string.IsNullOrEmpty(mensaje))
            {
                // Cuts the final "\n" and closes the text with a period. For example, "A." and "B"
                // become "A \nB \n", then "A \nB ", then "A \nB .".
                mensaje = mensaje.Remove(mensaje.Length - 1, 1);
                mensaje = mensaje + ".";
            }

            return mensaje;
        }

        #endregion //Metodos
    }
}
