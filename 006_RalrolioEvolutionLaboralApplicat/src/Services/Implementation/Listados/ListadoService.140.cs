using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope.Attribute;
using Ralrolio.Core.Infraestructure.Data.QueryFilter;
using Ralrolio.Core.Infraestructure.Validation.SharedKernel;
using Ralrolio.Core.Infraestructure.Validation.Validators.Messages;
using Ralrolio.Core.Infraestructure.Validation.Validators.Ruleset;
using Ralrolio.Core.Infraestructure.Validation.Validators.ValueObjects;
using Ralrolio.Evolution.Application.Services.Implementation.Common;
using Ralrolio.Evolution.Laboral.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Variables;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Trabajador;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    /// <summary>
    /// MustScoped => transactional service
    /// </summary>
    [MustScoped]
    public class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
    }
}
