namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Payslip (the normal layout): one row per payslip of the data source (NominaDto), with a line
    /// per concept (code, description, earning, deduction). The other layouts a workplace may
    /// choose derive from it.
    /// </summary>
    public class ReciboNomina : ReportBase
    {
        public ReciboNomina(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("NombreEmpresa", "NifCifEmpresa", "NombreCentroTrabajo", "NombreTrabajador", "Apellido", "SegundoApellido", "NifNieTrabajador",
                "NumeroAfiliacionSeguridadSocial", "Categoria", "PeriodoLiquidacion", "TotalDevengos", "TotalDeducciones",
                "LiquidoPercibir");
            AddDetailReport("ConceptosSalarialesUnificados", "Codigo", "Descripcion", "Devengo", "Deduccion");
        }
    }

    public class ReciboNominaConfidencial : ReciboNomina
    {
        public ReciboNominaConfidencial(string cultureCode = "") : base(cultureCode) { }
    }

    public class ReciboNominaOficial : ReciboNomina
    {
        public ReciboNominaOficial(string cultureCode = "") : base(cultureCode) { }
    }

    /// <summary>The official layout whose net amount is shown or hidden by the LiquidoVisibility parameter.</summary>
    public class ReciboNominaOficial2 : ReciboNomina
    {
        public ReciboNominaOficial2(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("LiquidoVisibility");
        }
    }

    public class ReciboNominaOficial2JaltaTo : ReciboNominaOficial2
    {
        public ReciboNominaOficial2JaltaTo(string cultureCode = "") : base(cultureCode) { }
    }

    public class ReciboNominaOficial3 : ReciboNomina
    {
        public ReciboNominaOficial3(string cultureCode = "") : base(cultureCode) { }
    }

    public class ReciboNominaEuskera : ReciboNomina
    {
        public ReciboNominaEuskera(string cultureCode = "") : base(cultureCode) { }
    }
}
