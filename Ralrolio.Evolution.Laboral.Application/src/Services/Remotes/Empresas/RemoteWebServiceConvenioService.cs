/*
 * Client-side implementation of IWebServiceConvenioService in which each method forwards its call
 * to a remote service through the inherited Invoke helper. Each method wraps its arguments in a
 * lambda that calls the same-named member on the remote contract and returns Invoke's result,
 * typed by the second generic argument. The configuration provider is handed to the base class
 * unchanged, and the class keeps no state of its own.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas
{
    /// <summary>
    /// Implements the same interface it names as the remote contract in every Invoke call, which is
    /// why each method here is a one-line pass-through.
    /// </summary>
    public class RemoteWebServiceConvenioService : InvokationService, IWebServiceConvenioService
    {

        #region Constructor
        public RemoteWebServiceConvenioService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #endregion

        #region Métodos
        public ConceptoCRA GetCodigoConceptoCRAByCodigo(string codigo)
        {
            // The lambda captures codigo and runs against the proxy p rather than this instance,
            // so it does not call back into this method.
            return Invoke<IWebServiceConvenioService, ConceptoCRA>(p => p.GetCodigoConceptoCRAByCodigo(codigo));
        }
        public string GetCodigoConceptoCRAById(int id)
        {
            return Invoke<IWebServiceConvenioService, string>(p => p.GetCodigoConceptoCRAById(id));
        }
        public ConceptoSalarial GetConceptoSalarialById(int id)
        {
            return Invoke<IWebServiceConvenioService, ConceptoSalarial>(p => p.GetConceptoSalarialById(id));
        }
        public ConceptosPagasGarantias GetConceptosPagasGarantiasById(int id)
        {
            return Invoke<IWebServiceConvenioService, ConceptosPagasGarantias>(p => p.GetConceptosPagasGarantiasById(id));
        }
        public ConvenioMaestro GetConvenioByCodigo(string codigo)
        {
            return Invoke<IWebServiceConvenioService, ConvenioMaestro>(p => p.GetConvenioByCodigo(codigo));
        }
        public ConvenioSeguridadSocial GetConvenioSeguridadSocialByCodigo(string codigo)
        {
            return Invoke<IWebServiceConvenioService, ConvenioSeguridadSocial>(p => p.GetConvenioSeguridadSocialByCodigo(codigo));
        }
        public ConvenioMaestroDto GetLastConvenioByCodigo(string codigo)
        {
            // This one returns ConvenioMaestroDto rather than the ConvenioMaestro entity that
            // GetConvenioByCodigo returns, so callers get a different shape for the same code.
            return Invoke<IWebServiceConvenioService, ConvenioMaestroDto>(p => p.GetLastConvenioByCodigo(codigo));
        }
        public IList<ConvenioMaestro> GetListConvenios()
        {
            return Invoke<IWebServiceConvenioService, IList<ConvenioMaestro>>(p => p.GetListConvenios());
        }
        public int GetMaxCodigoConceptosPagasGarantias()
        {
            // Value results such as int and bool come back the same way; the second generic
            // argument must match the contract's return type.
            return Invoke<IWebServiceConvenioService, int>(p => p.GetMaxCodigoConceptosPagasGarantias());
        }
        /// <summary>
        /// The return type is written in full because it comes from
        /// Ralrolio.Evolution.Domain.Entities.Maestros, not from the Laboral Maestros namespace
        /// imported above.
        /// </summary>
        public Ralrolio.Evolution.Domain.Entities.Maestros.SubClavePercepcionIrpf GetSubclaveRetencionBySubclaveL(string subclave)
        {
            return Invoke<IWebServiceConvenioService, Ralrolio.Evolution.Domain.Entities.Maestros.SubClavePercepcionIrpf>(p => p.GetSubclaveRetencionBySubclaveL(subclave));
        }
        public bool SaveConvenioMaestro(ConvenioMaestro convenioMaestro)
        {
            // The bool is the remote answer passed through as is; convenioMaestro is not checked
            // before it is sent.
            return Invoke<IWebServiceConvenioService, bool>(p => p.SaveConvenioMaestro(convenioMaestro));
        }
        #endregion
    }
}
