/*
 * Loads a worker's record (Ficha) and maps it into DTOs through TypeAdapter. GetFichaParcial02
 * fills the detail sections of a FichaDto the caller already holds. GetFichaActivaByTrabajador
 * looks up a worker, picks the record active in a date range and projects the whole record. That
 * second method returns null when nothing is found or when anything fails.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Ficha Completa

        /// <summary>
        /// Writes into the passed DTO and returns that same instance. Only the eight sections
        /// assigned below are replaced; any other members keep whatever the caller set. The caller
        /// must pass the Id of an existing Ficha, because the query result is used without a null
        /// check.
        /// </summary>
        public FichaDto GetFichaParcial02(FichaDto aRellenar)
        {
            // The anonymous projection reads only these navigation properties from the repository
            // query. FirstOrDefault gives null when no Ficha has the given Id.
            var ficha = (from f in RepositoryFactory.GetAll<Ficha>()
                where f.Id == aRellenar.Id
                select new
                {
                    f.DatosContrato, 
                    f.DatosAntiguedad, 
                    f.DatosIrpf, 
                    f.DatosParametros, 
                    f.DatosConceptosSalariales, 
                    f.PagasExtra, 
                    f.Departamentos,
                    f.Variaciones
                }).FirstOrDefault();

            aRellenar.DatosContrato = ficha.DatosContrato.ProjectedAs<DatosContratoDto>(TypeAdapter);
            aRellenar.DatosAntiguedad = ficha.DatosAntiguedad.ProjectedAs<DatosAntiguedadDto>(TypeAdapter);
            aRellenar.DatosIrpf = ficha.DatosIrpf.ProjectedAs<DatosIRPFDto>(TypeAdapter);
            aRellenar.DatosParametros = ficha.DatosParametros.ProjectedAs<DatosParametrosDto>(TypeAdapter);
            aRellenar.DatosConceptosSalariales = ficha.DatosConceptosSalariales.ProjectedAs<DatosConceptosSalarialesTrabajadorDto>(TypeAdapter);
            // Each projected collection is wrapped in a new ObservableCollection, so the DTO gets
            // fresh collections that raise change notifications.
            aRellenar.PagasExtra = new ObservableCollection<PagaExtraTrabajadorDto>(ficha.PagasExtra.ProjectedAsCollection<PagaExtraTrabajador, PagaExtraTrabajadorDto>(TypeAdapter));
            aRellenar.Departamentos = new ObservableCollection<DepartamentoAsociadoDto>(ficha.Departamentos.ProjectedAsCollection<DepartamentoAsociado, DepartamentoAsociadoDto>(TypeAdapter));
            aRellenar.Variaciones = new ObservableCollection<VariacionBaseDto>(ficha.Variaciones.ProjectedAsCollection<VariacionBase, VariacionBaseDto>(TypeAdapter));
            
            return aRellenar;
        }

        /// <summary>
        /// Gives null in three cases: the id matches no worker, the worker has no record active
        /// between the two dates, or an exception is thrown.
        /// </summary>
        public FichaDto GetFichaActivaByTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin)
        {
            FichaDto resultado = null;
            try
            {
                Trabajador trabajador = this.RepositoryFactory.GetById<Trabajador>(trabajadorId);
                if (trabajador != null)
                {
                    Ficha ficha = trabajador.FichaActiva(fechaInicio, fechaFin, false);
                    if (ficha != null)
                    {
                        // A record without seniority data gets a factory-made default before
                        // projection, so the resulting DTO always carries that section. The
                        // default is assigned on the loaded entity itself.
                        if (ficha.DatosAntiguedad == null)
                            ficha.DatosAntiguedad = TrabajadorFactory.CreateDatosAntiguedad();
                        resultado = ficha.ProjectedAs<FichaDto>(TypeAdapter);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the lookup or the projection also yields null, so callers see
                // failure and not-found the same way.
                resultado = null;
            }

            return resultado;
        }

        #endregion
    }
}
