using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Ralrolio.Evolution.WCF.Client
{
    /// <summary>
    /// Base of the proxies of the application server: each call opens a channel to the service by
    /// its interface, runs the call on it and closes it. The service interfaces carry no WCF
    /// attributes, so the contract is described from the interface itself: one operation per
    /// method (inherited ones included), overloads numbered in declaration order.
    /// </summary>
    public abstract class InvokationService
    {
        private const string ContractNamespace = "http://ralrolio.evolution/services/";

        protected InvokationService(IConfigurationProvider configurationProvider)
        {
            ConfigurationProvider = configurationProvider;
        }

        protected IConfigurationProvider ConfigurationProvider { get; private set; }

        protected TResult Invoke<TContract, TResult>(Func<TContract, TResult> call)
        {
            var factory = new ChannelFactory<TContract>(Endpoint(typeof(TContract)));
            try
            {
                TResult result = call(factory.CreateChannel());
                factory.Close();
                return result;
            }
            catch
            {
                factory.Abort();
                throw;
            }
        }

        protected void Invoke<TContract>(Action<TContract> call)
        {
            Invoke<TContract, object>(service =>
            {
                call(service);
                return null;
            });
        }

        /// <summary>
        /// The service whose endpoint answers the calls of a contract: by default the contract's own.
        /// </summary>
        protected virtual Type ServiceType(Type contract)
        {
            return contract;
        }

        private ServiceEndpoint Endpoint(Type contract)
        {
            string service = ServiceName(ServiceType(contract));
            var address = new EndpointAddress(new Uri(ConfigurationProvider.ServerAddress, service));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            return new ServiceEndpoint(Contract(contract, service), binding, address);
        }

        private static ContractDescription Contract(Type contract, string service)
        {
            var description = new ContractDescription(service, ContractNamespace) { ContractType = contract };
            var names = new Dictionary<string, int>();
            foreach (MethodInfo method in new[] { contract }.Concat(contract.GetInterfaces()).SelectMany(i => i.GetMethods()))
            {
                names[method.Name] = names.TryGetValue(method.Name, out int count) ? count + 1 : 1;
                string name = names[method.Name] == 1 ? method.Name : method.Name + names[method.Name];
                string action = ContractNamespace + service + "/" + name;
                var operation = new OperationDescription(name, description) { SyncMethod = method };

                var request = new MessageDescription(action, MessageDirection.Input);
                request.Body.WrapperName = name;
                request.Body.WrapperNamespace = ContractNamespace;
                foreach (ParameterInfo parameter in method.GetParameters())
                    request.Body.Parts.Add(new MessagePartDescription(parameter.Name, ContractNamespace) { Type = parameter.ParameterType, Index = parameter.Position });

                var reply = new MessageDescription(action + "Response", MessageDirection.Output);
                reply.Body.WrapperName = name + "Response";
                reply.Body.WrapperNamespace = ContractNamespace;
                if (method.ReturnType != typeof(void))
                    reply.Body.ReturnValue = new MessagePartDescription(name + "Result", ContractNamespace) { Type = method.ReturnType };

                operation.Messages.Add(request);
                operation.Messages.Add(reply);
                operation.Behaviors.Add(new DataContractSerializerOperationBehavior(operation));
                description.Operations.Add(operation);
            }
            return description;
        }

        /// <summary>
        /// The interface name without the generic arity mark (IBaseService`2 -> IBaseService).
        /// </summary>
        private static string ServiceName(Type service)
        {
            int mark = service.Name.IndexOf('`');
            return mark < 0 ? service.Name : service.Name.Substring(0, mark);
        }
    }
}
