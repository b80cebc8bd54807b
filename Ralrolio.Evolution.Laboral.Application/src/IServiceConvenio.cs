[System.ServiceModel.ServiceContract(ConfigurationName="IServiceConvenio")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface IServiceConvenio
{
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetData", ReplyAction="http://tempuri.org/IServiceConvenio/GetDataResponse")]
    string GetData(int value);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetData", ReplyAction="http://tempuri.org/IServiceConvenio/GetDataResponse")]
    System.Threading.Tasks.Task<string> GetDataAsync(int value);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetDataUsingDataContract", ReplyAction="http://tempuri.org/IServiceConvenio/GetDataUsingDataContractResponse")]
    Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType GetDataUsingDataContract(Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType composite);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetDataUsingDataContract", ReplyAction="http://tempuri.org/IServiceConvenio/GetDataUsingDataContractResponse")]
    System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType> GetDataUsingDataContractAsync(Ralrolio.Evolution.Laboral.WcfServiceConvenio.CompositeType composite);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetConvenios", ReplyAction="http://tempuri.org/IServiceConvenio/GetConveniosResponse")]
    Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro[] GetConvenios();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetConvenios", ReplyAction="http://tempuri.org/IServiceConvenio/GetConveniosResponse")]
    System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro[]> GetConveniosAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetConvenio", ReplyAction="http://tempuri.org/IServiceConvenio/GetConvenioResponse")]
    Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro GetConvenio(string codigo, string anyo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetConvenio", ReplyAction="http://tempuri.org/IServiceConvenio/GetConvenioResponse")]
    System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro> GetConvenioAsync(string codigo, string anyo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetConvenioPrueba", ReplyAction="http://tempuri.org/IServiceConvenio/GetConvenioPruebaResponse")]
    Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro GetConvenioPrueba();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceConvenio/GetConvenioPrueba", ReplyAction="http://tempuri.org/IServiceConvenio/GetConvenioPruebaResponse")]
    System.Threading.Tasks.Task<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro> GetConvenioPruebaAsync();
}
