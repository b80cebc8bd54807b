/*
 * Holds two worker-service members. One returns the extra payments defined on a collective
 * agreement as DTOs. The other builds a Ficha entity from a FichaDto for an estimate, filling each
 * section through the service's own DTO-to-entity mappers.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;


    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        public IList<PagaExtraDto> GetPagasExtraConvenioCentro(int convenioId)
        {
            // Filtering by Id and then flattening with SelectMany yields the pagas extra of the
            // matching convenio, or an empty list when none matches.
            var query = this.RepositoryFactory.GetAll<Convenio>().Where(x => x.Id == convenioId).
                SelectMany(x => x.PagasExtra).ToList();

            return query.ProjectedAsCollection<PagaExtra, PagaExtraDto>(this.TypeAdapter);
        }

        private Ficha ObtenerFichaParaEstimacion(FichaDto fichaDto, DateTime fechaInicio)
        {
            // The factory creates the Ficha, and EntityFromDto then copies the DTO's own fields
            // onto it before the sub-sections are mapped.
            var ficha =
                base.EntityFromDto(TrabajadorFactory.CreateFicha(1), fichaDto, true);

            ficha.DatosIdentificacion =
                this.GetDatosIdentificacionFromDatosIdentificacionDto(
                    fichaDto.DatosIdentificacion, true);

            ficha.DatosContrato = this.GetDatosContratoFromDatosContratoDto(fichaDto.DatosContrato, true);

            ficha.WithDatosIrpf(FillDatosIrpf(fichaDto.DatosIrpf, fichaDto.Id, false));

            ficha.WithDatosConceptosSalariales(
                      GetDatosConceptosSalarialesTrabajador(fichaDto.DatosConceptosSalariales));

            ficha.WithDatosParametros(this.GetDatosParametrosFromDatosParametrosDto(fichaDto.DatosParametros));

            // The base helper gets the target collection plus creation, add and fill delegates, so
            // each PagaExtraDto ends up in ficha.PagasExtra through AddPagaExtra.
            base.EntitiesFromDtos(
                ficha.PagasExtra,
                fichaDto.PagasExtra,
                TrabajadorFactory.CreatePagaExtra,
                ficha.AddPagaExtra,
                FillPagaExtra,
                true);

            // This runs last, so fechaInicio replaces any alta date set by the earlier mapping
            // steps.
            ficha.WithFechaAlta(fechaInicio);

            return ficha;
        }
    }
}
