/*
 * Flattens bonuses into listing rows, one AtrasoListadoBonusDto for each atraso. BonusListadoDto
 * takes its period, company name and worker text from the bonus passed to its constructor, then
 * calls AddBonus to append rows. Later AddBonus calls append more rows without checking that the
 * header still matches.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    using System;
    using System.Collections.Generic;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

    public class AtrasoListadoBonusDto
    {
        public AtrasoDto Atraso { get; set; }

        public int NumeroBonus { get; set; }

        public string Motivo { get; set; }

        public DateTime Devengo { get; set; }

        public DateTime FechaControl { get; set; }

        public decimal DescuentoIRPF { get; set; }

        public decimal CosteTC1 { get; set; }

        public decimal TotalCosteEmpresa { get; set; }
    }

    public class BonusListadoDto
    {
        public DateTime Periodo { get; set; }

        public string Trabajador { get; set; }

        public string Empresa { get; set; }

        public IList<AtrasoListadoBonusDto> Atrasos { get; set; }

        public BonusListadoDto()
        {
        }

        /// <summary>
        /// The bonus, its Empresa and its Trabajador must be non-null here, because they are
        /// dereferenced before AddBonus makes its own null check.
        /// </summary>
        public BonusListadoDto(BonusDto bonus)
        {
            Periodo = bonus.PeriodoDevengo;
            Empresa = bonus.Empresa.NombreEmpresa;
            Trabajador = bonus.Trabajador.ToString();
            Atrasos = new List<AtrasoListadoBonusDto>();
            AddBonus(bonus);
        }

        /// <summary>
        /// After the parameterless constructor, Atrasos is null and must be assigned before this
        /// call. Otherwise adding a row throws.
        /// </summary>
        public void AddBonus(BonusDto bonus)
        {
            if (bonus != null && bonus.Atrasos != null)
            {
                foreach (var a in bonus.Atrasos)
                {
                    var b = new AtrasoListadoBonusDto();
                    b.Atraso = a;
                    b.NumeroBonus = bonus.Numero;
                    // Each row copies the bonus-level data and moves FechaControl through
                    // EndOfMonth. DescuentoIRPF, CosteTC1 and TotalCosteEmpresa are left at zero.
                    b.Motivo = bonus.Motivo.GetTranslatedValue();
                    b.Devengo = bonus.PeriodoDevengo;
                    b.FechaControl = bonus.FechaControl.EndOfMonth();
                    Atrasos.Add(b);
                } 
            }
        }
    }
}
