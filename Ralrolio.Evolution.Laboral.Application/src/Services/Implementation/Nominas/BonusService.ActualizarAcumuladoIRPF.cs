/*
 * Hands a bonus, its list of Atraso entries and a removal flag to a CalculoAcumuladoIRPF so that
 * the IRPF accumulated figures for that bonus get updated.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService
    {

        /// <summary>
        /// Returns nothing and checks no arguments. Any result comes from the side effects of
        /// ActualizarAcumuladoIRPFBonus, which receives all three parameters unchanged.
        /// </summary>
        public void ActualizarAcumuladoIRPF(Domain.Entities.Trabajadores.Bonus bonus, IList<Atraso> atrasos, bool isEliminarAtraso)
        {
            // A new calculator is built on every call, so no calculation state carries over
            // between calls. It gets null as its first argument and shares this service's
            // RepositoryFactory.
            var calculoAcumulado = new CalculoAcumuladoIRPF(null, this.RepositoryFactory);
            // What isEliminarAtraso changes is decided entirely inside the calculator.
            calculoAcumulado.ActualizarAcumuladoIRPFBonus(bonus, atrasos, isEliminarAtraso);
        }
    }
}
