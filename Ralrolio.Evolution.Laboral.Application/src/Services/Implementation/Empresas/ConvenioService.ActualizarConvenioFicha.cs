/*
 * Brings an employee record (Ficha) back in line with its collective agreement. Extra pay entries
 * are flagged with a KeyToRemove and then rebuilt from the agreement's own list. Salary concepts
 * with no agreement key are detached, and the remaining concepts and their associated concepts are
 * flagged for deletion. A separate helper sets a concept's reduced amount as a percentage of its
 * amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// Only the three agreement-based calculation keys get a reduced amount. For example, with
        /// porcentajeReduccion 25 and Importe 1200, temp is 0.25 and ImporteReducido becomes 300.
        /// Any other key leaves ImporteReducido as it was.
        /// </summary>
        private void ActualizarImporteReducidoDelConcepto(decimal porcentajeReduccion, ConceptoSalarialTrabajador concepto)
        {
            if (concepto == null)
                return;

            // A zero or negative percentage clears the reduced amount whatever the calculation key
            // is.
            if (porcentajeReduccion <= 0)
            {
                concepto.ImporteReducido = null;
                return;
            }
            if (concepto.ClaveCalculo == Domain.Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial.SalarioBaseConvenio
                 || concepto.ClaveCalculo == Domain.Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial.SalarioAsistenciaHorasConvenio
                || concepto.ClaveCalculo == Domain.Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial.SalarioAsistenciaConvenio
                )
            {
                decimal temp = (porcentajeReduccion / 100);
                decimal nuevo_importe = (concepto.Importe * temp);

                concepto.ImporteReducido = nuevo_importe;
            }
        }

        private void ActualizarConvenioFicha(Ficha ficha, ConvenioEmpresa convenioEmpresa)
        {
            // Extra pay entries are handled before salary concepts.
            ActualizarPagasFichaConvenio(ficha);
            ActualizarConceptosSalarialesFichaConvenio(ficha);
        }

        /// <summary>
        /// Concepts whose KeyConvenio equals NoKeyValue are removed from the ficha outright. Only
        /// the concepts left after that removal get a fresh KeyToRemove.
        /// </summary>
        private static void ActualizarConceptosSalarialesFichaConvenio(Ficha ficha)
        {
            //Actualizacion conceptos
            List<ConceptoSalarialTrabajador> to_remove = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                .Where(x => x.KeyConvenio == ConceptoSalarialTrabajador.NoKeyValue).ToList();

            //Los remuevo de la ficha
            to_remove.ForEach(x => ficha.RemoveConceptoSalarialTrabajador(x));

            //Los marco para que despues me los borre
            ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.ToList()
                .ForEach(x => x.KeyToRemove = Guid.NewGuid());

            //Borrar conceptos asionados, pongo la propiedad KeyToRemove para que el NHUnitOfWork me los borre
            //(me los pone EliminadoLogico)
            ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.SelectMany(x => x.ConceptosAsociados)
                .ToList()
                .ForEach(x => x.KeyToRemove = Guid.NewGuid());
        }

        private void ActualizarPagasFichaConvenio(Ficha ficha)
        {
            // If the ficha, its identification data or its agreement is null, the extra pay
            // entries are left untouched.
            if( ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null)
            {
                // Each current entry gets a new Guid as KeyToRemove. The list is then replaced
                // with the entries not reporting IsMarkedToRemove.
                ficha.PagasExtra.ToList().ForEach(x => x.KeyToRemove = Guid.NewGuid());
                ficha.WithPagasExtra(ficha.PagasExtra.Where(x => !x.IsMarkedToRemove).ToList());

                // When the agreement object carries no extra pay entries, they are loaded from the
                // repository by the agreement's Id and attached to it.
                if (((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).PagasExtra.Count() == 0)
                {
                    ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo)
                        .WithPagasExtras(RepositoryFactory.GetAll<Convenio>()
                            .Where(x => x.Id == ficha.DatosIdentificacion.ConvenioColectivo.Id).SelectMany(x => x.PagasExtra).ToList());
                }

                // Only agreement entries whose Denominacion matches no DenominacionPaga on the
                // ficha are added, so names are not duplicated. A null from the factory is
                // skipped.
                foreach (PagaExtra paga_convenio in ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).PagasExtra.Where(x => !ficha.PagasExtra.Any(y => y.DenominacionPaga == x.Denominacion)))
                {
                    var newPaga = TrabajadorFactory.CreatePagaExtra(paga_convenio);

                    if (newPaga == null)
                        continue;
                    ficha.AddPagaExtra(newPaga);
                };
            }
        }

    }
}
