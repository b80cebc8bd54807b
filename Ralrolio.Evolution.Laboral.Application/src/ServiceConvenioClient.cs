[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public partial class ServiceConvenioClient : System.ServiceModel.ClientBase<IServiceConvenio>, IServiceConvenio {
    
    public ServiceConvenioClient() {
    }
    
    public ServiceConvenioClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public ServiceConvenioClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ServiceConvenioClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ServiceConvenioClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public string GetData(int value) {
        return base.Channel.GetData(value);
    }
    
    public System.Threading.Tasks.Task<string> GetDataAsync(int value) {
        return base.Channel.GetDataAsync(value);
    }
    
    public Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType GetDataUsingDataContract(Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType composite) {
        return base.Channel.GetDataUsingDataContract(composite);
    }
    
    public System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType> GetDataUsingDataContractAsync(Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType composite) {
        return base.Channel.GetDataUsingDataContractAsync(composite);
    }
    
    public Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro[] GetConvenios() {
        return base.Channel.GetConvenios();
    }
    
    public System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro[]> GetConveniosAsync() {
        return base.Channel.GetConveniosAsync();
    }
    
    public Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro GetConvenio(string codigo, string anyo) {
        return base.Channel.GetConvenio(codigo, anyo);
    }
    
    public System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro> GetConvenioAsync(string codigo, string anyo) {
        return base.Channel.GetConvenioAsync(codigo, anyo);
    }
    
    public Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro GetConvenioPrueba() {
        return base.Channel.GetConvenioPrueba();
    }
    
    public System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro> GetConvenioPruebaAsync() {
        return base.Channel.GetConvenioPruebaAsync();
    }
}
