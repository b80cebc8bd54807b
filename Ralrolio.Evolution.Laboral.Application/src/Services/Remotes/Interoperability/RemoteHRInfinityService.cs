/*
 * Implements IHRInfinityService by forwarding every member to the inherited Invoke helper as a
 * lambda that calls the same member with the same arguments. Members returning a value use the
 * Invoke overload with two type arguments and return its result directly, while the void members
 * use the overload with one type argument and return nothing. No state is held here beyond what
 * the base class keeps from the configuration provider.
 */
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.ServiceModel;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Interoperability
{
    public class RemoteHRInfinityService : InvokationService, IHRInfinityService
    {
        public RemoteHRInfinityService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// The returned string is whatever the target CreateFileAbsentismo produces; nothing here
        /// inspects or rewrites it.
        /// </summary>
        public string CreateFileAbsentismo(IList<HRBASRalrolio> hrBASRalrolio)
        {
            return Invoke<IHRInfinityService, string>(p => p.CreateFileAbsentismo(hrBASRalrolio));
        }

        public void CreateHRInfinityAbsentismo(Trabajador trabajador, VariacionBase variacion)
        {
            Invoke<IHRInfinityService>(p => p.CreateHRInfinityAbsentismo(trabajador, variacion));
        }

        public void DeleteHRInfinityAbsentismo(int variacionEliminadaId)
        {
            Invoke<IHRInfinityService>(p => p.DeleteHRInfinityAbsentismo(variacionEliminadaId));
        }

        /// <summary>
        /// PreLoad, SendRegisters and StateRegisters take no arguments, so their lambdas capture
        /// nothing and each integer result comes straight from Invoke.
        /// </summary>
        public int PreLoad()
        {
            return Invoke<IHRInfinityService, int>(p => p.PreLoad());
        }

        public void PreLoadAbsentismo()
        {
            Invoke<IHRInfinityService>(p => p.PreLoadAbsentismo());
        }

        public int SendRegisters()
        {
            return Invoke<IHRInfinityService, int>(p => p.SendRegisters());
        }

        public int StateRegisters()
        {
            return Invoke<IHRInfinityService, int>(p => p.StateRegisters());
        }

        public void UpdateHRInfinityAbsentismo(Trabajador trabajador, VariacionBase variacion)
        {
            Invoke<IHRInfinityService>(p => p.UpdateHRInfinityAbsentismo(trabajador, variacion));
        }
    }
}
