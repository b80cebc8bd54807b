/*
 * Contract for TA2S forms. GetDatosTA2S builds form data for workers from an initial period.
 * GenerarTA2S takes the same workers and period plus their companies and a full output path, and
 * returns a list of strings.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados
{
    public interface IModelosTAService : ITransientDependency, IDbContextScoped
    {
        IList<string> GenerarTA2S(string rutaCompleta, List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas, DateTime periodoInicial);

        IList<DatosTA2SDto> GetDatosTA2S(List<TrabajadorListadoDto> trabajadores, DateTime periodoInicial );
    }
}
