namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Nivel de la jerarquía organizativa.
    /// </summary>
	public enum Nivel
	{        
        /// <summary>
        /// Empresa.
        /// </summary> 
        Nivel0
    }
}
