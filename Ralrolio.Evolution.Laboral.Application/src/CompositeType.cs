namespace Ralrolio.Evolution.Laboral.WcfServiceConvenio
{
    /// <summary>
    /// Contrato de datos del servicio de convenios que intercambian GetDataUsingDataContract y su
    /// versión asíncrona (IServiceConvenio).
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "CompositeType")]
    public class CompositeType
    {
    }
}
