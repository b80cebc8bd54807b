namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Calculos;
    using Ralrolio.Evolution.WCF.Client;

    /// <summary>
    /// Clase RemoteComplementariaService
    /// </summary>
    public class RemoteComplementariaService<TEntity, TDto, TListDto, TService> : RemoteBaseService<TEntity, TDto, TListDto, TService> where TEntity : Entity where TDto : BaseDto, new() where TListDto : BaseDto, new()
    {
        /// <summary>
        /// Contructor de la clase
        /// </summary>
        /// <param name="configurationProvider">The configuration provider.</param>
        public RemoteComplementariaService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
