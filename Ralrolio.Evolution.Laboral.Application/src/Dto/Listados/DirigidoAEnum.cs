namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    using System.ComponentModel;

    /// <summary>
    /// Enumerado que define los valores que representan las posibles propiedades DirigidAA.
    /// </summary>
    public enum DirigidoAEnum
    {
     /// <summary>
     /// Define un listado cuya finalidad es la empresa.
     /// </summary>
     [Description("Empresa")]
     Empresa,

     /// <summary>
     /// Define un listado cuya finalidad es la empresa con auditoria.
     /// </summary>
     [Description("Empresa con auditoría")]
     Auditoria,

     /// <summary>
     /// Define un listado cuya finalidad es la trabajador.
     /// </summary>
     [Description("Trabajador")]
     Trabajador,
    }
}
