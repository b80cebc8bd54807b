/*
 * Reports a bonificacion code that has already been added, keeping the code in CodigoBonificacion
 * across serialization.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores
{
  using System;
  using System.Runtime.Serialization;

  [Serializable]
  public class BonificacionAlreadyAddedException : Exception
  {
    /// <summary>
    /// No message reaches the base, so Message falls back to the default Exception text.
    /// </summary>
    public BonificacionAlreadyAddedException(int codigoBonificacion)
    {
      this.CodigoBonificacion = codigoBonificacion;
    }

    protected BonificacionAlreadyAddedException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.CodigoBonificacion = info.GetInt32("CodigoBonificacion");
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // Stored under the same key that the serialization constructor reads with GetInt32.
      info.AddValue("CodigoBonificacion", this.CodigoBonificacion);
    }

    public int CodigoBonificacion { get; set; }
  }
}
