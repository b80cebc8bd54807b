/*
 * Exposes application settings as key/value DTOs. It reads them through a config factory obtained
 * from ConfigManager and returns them ordered by key. Edited lists are written back through the
 * same factory, after which the global PerformanceImprovement flag is refreshed.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.Configuracion
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Application;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.CrossCutting;
    using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
    using Ralrolio.Evolution.Application.Dto.Configuracion;
    using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;


    public class ConfiguracionService : IConfiguracionService
    {
        /// <summary>
        /// Set once in the constructor; Load, Save and GetConfigurationPath all go through this one
        /// instance.
        /// </summary>
        private IConfigFactory configFactory;
        public ConfiguracionService()
        {
            this.configFactory = ConfigManager.GetConfigFactory();
        }

        public IList<ConfiguracionDto> Load()
        {
            IList<Config> configuraciones = configFactory.Load();
            IList<ConfiguracionDto> toRet = new List<ConfiguracionDto>();
            // Ordering by Key gives callers a stable order, e.g. keys "B","A" come back as
            // "A","B".
            foreach (Config configuracion in configuraciones.OrderBy(x => x.Key))
            {
                toRet.Add(new ConfiguracionDto
                {
                    Clave = configuracion.Key,
                    Valor = configuracion.Value
                });
            }
            return toRet;
        }

        public void Save(IList<ConfiguracionDto> configuracion)
        {
            if (configuracion == null)
            {
                throw new ArgumentNullException("configuracion");
            }
            IList<Config> configs = new List<Config>();
            foreach (ConfiguracionDto config in configuracion)
            {
                configs.Add(new Config { Key = config.Clave, Value = config.Valor });
            }
            this.configFactory.Save(configs);
            // Runs only after the factory save returns; if Save throws, the global keeps its
            // previous value.
            VariablesAccesibles.PerformanceImprovement = ConfigManager.PerformanceImprovement();
        }

        public string GetConfigurationPath()
        {
            return this.configFactory.GetConfigurationPath();
        }
    }
}
