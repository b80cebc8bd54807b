#region Usings

#region NET
#endregion

#region RalrolioCore
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using AutoMapper;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
#endregion
#endregion


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Constructor



        #endregion

        #region Properties
        #endregion

        #region Methods
        #endregion
        #region Public
        #endregion
    }
}
