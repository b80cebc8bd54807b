/*
 * Declares a configuration service that loads and saves the whole list of ConfiguracionDto entries
 * in one call and returns the configuration path as a string.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Configuracion
{
    [Description("Servicio de configuración de parámetros de la aplicación")]
    public interface IConfiguracionService : ITransientDependency
    {
        IList<ConfiguracionDto> Load();

        void Save(IList<ConfiguracionDto> configuracion);

        string GetConfigurationPath();
    }
}
