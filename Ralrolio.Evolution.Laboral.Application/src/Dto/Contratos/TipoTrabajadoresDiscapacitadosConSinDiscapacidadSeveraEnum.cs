namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Enum para definir los tipos de contratos trabajadores discapacitados con sin discapacidad severa
    /// </summary>
    public enum TipoTrabajadoresDiscapacitadosConSinDiscapacidadSeveraEnum
    {
        /// <summary>
        /// 70=	Hombres > 16 y < 45 años. Un salario igual o superior a 
        /// 12.000 € año. Jornada a tiempo completo. 4.500 Euros/año
        /// QUEDA FUERA DE USO
        /// 	
        /// </summary>
        HombresMenoresDe45Anyos4500o3500EurosAnyo = 70,

        /// <summary>
        /// 71=	Hombres > 45 años-Un salario igual o superior a 
        /// 12.000 € año. Jornada a tiempo completo. 5.700 Euros/año
        /// QUEDA FUERA DE USO		
        /// </summary>
        HombresMayoresDe45Anyos5700o4100EurosAnyo = 71,

        /// <summary>
        /// 72=	Hombres > 16 y < 45 años. 5.100 o 4.100 Euros/año
        /// </summary>
        HombresMenoresDe45Anyos5100o4100EurosAnyo = 72,

        /// <summary>
        /// 73=	Hombres > 45 años. 6.300 o 4.700 Euros/año
        /// </summary>
        HombresMayoresDe45Anyos6300o4700EurosAnyo = 73,

        /// <summary>
        /// 74=	Mujeres > 16 y < 45 años. Un salario igual o superior 
        /// a 10.000 € año. Jornada a tiempo completo. 5.350 Euros/año	
        /// QUEDA FUERA DE USO
        /// 	
        /// </summary>
        MujeresMenoresDe45Anyos5350o4100EurosAnyo = 74,

        /// <summary>
        /// 75=	Mujeres > 45 años. Un salario igual o superior a 10.000 
        /// € año. Jornada a tiempo completo. 5.700 Euros/año
        /// QUEDA FUERA DE USO	
        /// </summary>
        MujeresMayoresDe45Anyos5700o4700EurosAnyo = 75,

        /// <summary>
        /// 76=	Mujeres > 16 y < 45 años. Un salario igual o superior 
        /// a 13.500 € año. Jornada a tiempo completo. 5.950 Euros/año
        /// QUEDA FUERA DE USO	
        /// </summary>
        MujeresMenoresDe45Anyos5950o4700EurosAnyo = 76,

        /// <summary>
        /// 77=	Mujeres > 45 años. Un salario igual o superior a 13.500 
        /// € año. Jornada a tiempo completo. 6.300 Euros/año	
        /// QUEDA FUERA DE USO
        /// 	
        /// </summary>
        MujeresMayoresDe45Anyos6300o5300EurosAnyo = 77
    }
}
