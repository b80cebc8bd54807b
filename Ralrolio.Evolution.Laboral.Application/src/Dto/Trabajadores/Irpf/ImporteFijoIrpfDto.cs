/*
 * Carries the figures of a fixed IRPF amount for one fiscal year: annual gross pay, reductions and
 * deductible expenses under the numbered articles, spousal and child support payments, and pay and
 * withholding from earlier contracts. Each property stores into a private field and raises a
 * change notification. Every setter except Ejercicio's skips the notification when the new value
 * equals the stored one. ToString combines the year with the formatted gross pay for display.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    /// <summary>
    /// Implementación de la clase de aplicacion ImporteFijoIrpfDto.
    /// </summary>
    [Core.Domain.Entities.MapFrom(typeof(Evolution.Laboral.Domain.Entities.Trabajadores.Irpf.ImporteFijoIrpf))]
    public class ImporteFijoIrpfDto : Core.Application.Dto.Base.BaseDto
    {
        private int ejercicio;
        private decimal retribucionBrutaAnual;
        private decimal reduccionesArticulo182;
        private decimal reduccionesArticulo183;
        private decimal gastosDeduciblesArticulo192;
        private decimal pensionCompensatoriaConyuge;
        private decimal anualidadesAlimentosHijos;
        private decimal retribucionBrutaContratosAnteriores;
        private decimal retencionContratosAnteriores;

        public ImporteFijoIrpfDto()
        {

        }

        public int Ejercicio
        {
            get { return ejercicio; }
            set
            {
                ejercicio = value;
                // Unlike the decimal setters below, this one has no equality guard, so reassigning
                // the same year still notifies listeners.
                NotifyOfPropertyChange("Ejercicio");
            }
        }

        public decimal RetribucionBrutaAnual
        {
            get { return retribucionBrutaAnual; }
            set
            {
                // Decimal equality ignores scale, so 1500m and 1500.00m compare equal, and
                // changing only the trailing zeros raises no notification.
                if (value == retribucionBrutaAnual) return;
                retribucionBrutaAnual = value;
                NotifyOfPropertyChange("RetribucionBrutaAnual");
            }
        }

        public decimal ReduccionesArticulo182
        {
            get { return reduccionesArticulo182; }
            set
            {
                if (value == reduccionesArticulo182) return;
                reduccionesArticulo182 = value;
                NotifyOfPropertyChange("ReduccionesArticulo182");
            }
        }

        public decimal ReduccionesArticulo183
        {
            get { return reduccionesArticulo183; }
            set
            {
                if (value == reduccionesArticulo183) return;
                reduccionesArticulo183 = value;
                NotifyOfPropertyChange("ReduccionesArticulo183");
            }
        }

        public decimal GastosDeduciblesArticulo192
        {
            get { return gastosDeduciblesArticulo192; }
            set
            {
                if (value == gastosDeduciblesArticulo192) return;
                gastosDeduciblesArticulo192 = value;
                NotifyOfPropertyChange("GastosDeduciblesArticulo192");
            }
        }

        public decimal PensionCompensatoriaConyuge
        {
            get { return pensionCompensatoriaConyuge; }
            set
            {
                if (value == pensionCompensatoriaConyuge) return;
                pensionCompensatoriaConyuge = value;
                NotifyOfPropertyChange("PensionCompensatoriaConyuge");
            }
        }

        public decimal AnualidadesAlimentosHijos
        {
            get { return anualidadesAlimentosHijos; }
            set
            {
                if (value == anualidadesAlimentosHijos) return;
                anualidadesAlimentosHijos = value;
                NotifyOfPropertyChange("AnualidadesAlimentosHijos");
            }
        }

        public decimal RetribucionBrutaContratosAnteriores
        {
            get { return retribucionBrutaContratosAnteriores; }
            set
            {
                // This is the same guard as the other amounts, written as a positive test: the
                // field and the notification change only when the value differs.
                if (value != retribucionBrutaContratosAnteriores)
                {
                    retribucionBrutaContratosAnteriores = value;
                    NotifyOfPropertyChange("RetribucionBrutaContratosAnteriores");
                }
            }
        }

        public decimal RetencionContratosAnteriores
        {
            get { return retencionContratosAnteriores; }
            set
            {
                // The same rule applies here: assigning the current withholding again leaves the
                // field as it is and sends no notification.
                if (value != retencionContratosAnteriores)
                {
                    retencionContratosAnteriores = value;
                    NotifyOfPropertyChange("RetencionContratosAnteriores");
                }
            }
        }

        public override string ToString()
        {
            // The pattern inserts the current culture's group separator, always shows two decimals
            // and keeps at least one integer digit. For example, Ejercicio 2023 with 35000.5 gives
            // "2023 (35,000.50)" under an English culture and "2023 (35.000,50)" under a Spanish
            // one, and a gross pay of 0 gives "2023 (0.00)".
            return string.Format("{0} ({1})", Ejercicio, RetribucionBrutaAnual.ToString("###,###,###,###,###,###,###,###,###,##0.00"));
        }
    }
}
