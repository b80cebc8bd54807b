using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Listado de acumulados del IRPF de un trabajador (o de una empresa) en un ejercicio: las líneas
    /// de conceptos con sus importes mensuales y, por mes, el porcentaje de retención y el tipo de
    /// acumulado.
    /// </summary>
    public class ListadosAcumuladosIRPFTrabajadorDto : BaseDto
    {
        public ListadosAcumuladosIRPFTrabajadorDto()
        {
            Lineas = new List<ListadoAcumuladosIRPFTrabajadorDto>();
        }

        public IList<ListadoAcumuladosIRPFTrabajadorDto> Lineas { get; set; }

        public string IRPFEnero { get; set; }

        public string IRPFFebrero { get; set; }

        public string IRPFMarzo { get; set; }

        public string IRPFAbril { get; set; }

        public string IRPFMayo { get; set; }

        public string IRPFJunio { get; set; }

        public string IRPFJulio { get; set; }

        public string IRPFAgosto { get; set; }

        public string IRPFSeptiembre { get; set; }

        public string IRPFOctubre { get; set; }

        public string IRPFNoviembre { get; set; }

        public string IRPFDiciembre { get; set; }

        public string TipoEnero { get; set; }

        public string TipoFebrero { get; set; }

        public string TipoMarzo { get; set; }

        public string TipoAbril { get; set; }

        public string TipoMayo { get; set; }

        public string TipoJunio { get; set; }

        public string TipoJulio { get; set; }

        public string TipoAgosto { get; set; }

        public string TipoSeptiembre { get; set; }

        public string TipoOctubre { get; set; }

        public string TipoNoviembre { get; set; }

        public string TipoDiciembre { get; set; }

        public int Ejercicio { get; set; }
        public string Empresa { get; set; }
        public string Centro { get; set; }
        public string Trabajador { get; set; }
        public int NumeroFicha { get; set; }

        /// <summary>
        /// Ejercicio y periodo del listado, como se muestran ("2024 1T").
        /// </summary>
        public string Periodo { get; set; }

        /// <summary>
        /// Deja en las líneas solo los meses del periodo (todo el año si no hay periodo).
        /// </summary>
        public void AplicarPeriodo(TipoPeriodoDto periodo)
        {
            foreach (var linea in Lineas)
            {
                for (int mes = 1; mes <= 12; mes++)
                {
                    if (!EsMesDelPeriodo(periodo, mes)) linea.SetImporte(mes, null);
                }
            }
        }

        /// <summary>
        /// El total de cada línea: la suma de sus meses del periodo, sin redondear.
        /// </summary>
        public void AplicarPeriodoTotales(ListadosAcumuladosIRPFTrabajadorDto listado, TipoPeriodoDto periodo, IList<AcumuladoIRPF> acumulados)
        {
            foreach (var linea in listado.Lineas)
            {
                linea.Total = Enumerable.Range(1, 12).Where(mes => EsMesDelPeriodo(periodo, mes)).Sum(mes => linea.GetImporte(mes) ?? 0);
            }
        }

        public bool HayDatos()
        {
            return Lineas.Any(linea => !linea.EstaVacia);
        }

        /// <summary>
        /// Meses de un periodo: "1T".."4T" tres meses, "01".."12" uno.
        /// </summary>
        private static bool EsMesDelPeriodo(TipoPeriodoDto periodo, int mes)
        {
            if (periodo == null || string.IsNullOrEmpty(periodo.Codigo)) return true;
            if (periodo.Codigo.EndsWith("T")) return (mes - 1) / 3 + 1 == int.Parse(periodo.Codigo.Substring(0, 1));
            return mes == int.Parse(periodo.Codigo);
        }

        /// <summary>
        /// Quita las líneas que no tienen importe en ningún mes.
        /// </summary>
        public void LimmpiarLineasVacias()
        {
            Lineas = Lineas.Where(linea => !linea.EstaVacia).ToList();
        }
    }
}
