/*
 * Carries one worker's hours for one day in an hours summary listing, together with the worker and
 * record DTOs it belongs to. The raw hour figures are stored as given. The two computed properties
 * derive their values from those figures on every read and pass the results through Redondear. The
 * parameterized constructor leaves the entry and exit times null, so they are set only through
 * their own properties.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class RegistroResumenHorasJornadaDto : BaseDto
    {
        private int idTrabajador;
        private int dia;
        private decimal? horasOrdinarias;
        private decimal? horasComplementarias;
        private decimal? horasExtras;
        private DateTime? horaEntrada;
        private DateTime? horaSalida;
        private TrabajadorDto trabajadorListDto;
        private FichaDto fichaListDto;

        public RegistroResumenHorasJornadaDto()
        { }

        /// <summary>
        /// Fills the hour figures and references from the arguments. Any hour argument passed as
        /// null stays null, and the computed properties treat it as absent.
        /// </summary>
        public RegistroResumenHorasJornadaDto(int idTrabajador, int dia, decimal? horasOrdinarias, decimal? horasComplementarias, decimal? horasExtras, TrabajadorDto trabajador, FichaDto ficha)
        {
            this.IdTrabajador = idTrabajador;
            this.Dia = dia;
            this.HorasOrdinarias = horasOrdinarias;
            this.HorasComplementarias = horasComplementarias;
            this.HorasExtras = horasExtras;
            this.Trabajador = trabajador;
            this.Ficha = ficha;
        }

        public int IdTrabajador
        {
            get { return this.idTrabajador; }
            set { this.idTrabajador = value; }
        }

        public int Dia
        {
            get { return this.dia; }
            set { this.dia = value; }
        }

        public decimal? HorasOrdinarias
        {
            get { return this.horasOrdinarias; }
            set { this.horasOrdinarias = value; }
        }

        public decimal? HorasComplementarias
        {
            get { return this.horasComplementarias; }
            set { this.horasComplementarias = value; }
        }

        public decimal? HorasExtras
        {
            get { return this.horasExtras; }
            set { this.horasExtras = value; }
        }

        public DateTime? HoraEntrada
        {
            get { return this.horaEntrada; }
            set { this.horaEntrada = value; }
        }

        public DateTime? HoraSalida
        {
            get { return this.horaSalida; }
            set { this.horaSalida = value; }
        }

        /// <summary>
        /// Complementary hours take precedence over extras. When HorasComplementarias has a value,
        /// HorasExtras is ignored even if it is also set, so complementarias 2 with extras 3 yields
        /// Redondear(2). Only when complementarias is null does it fall back to extras, and it
        /// stays null if both are null.
        /// </summary>
        public decimal? HorasComplementariasUExtras
        {
            get {
                if (HorasComplementarias!=null)
                    return HorasComplementarias.Value.Redondear();
                else
                    return HorasExtras==null ? HorasExtras : HorasExtras.Value.Redondear();
            }
        }

        /// <summary>
        /// Adds ordinary hours to the complementary-or-extra figure and skips whichever one is
        /// null. For example, ordinarias 6 with only extras 1.5 sums to 7.5 before Redondear. A sum
        /// of zero, including the case where both are null, is returned as null rather than 0.
        /// </summary>
        public decimal? HorasTotales
        {
            get
            {
                decimal? acum = 0;
                if (HorasComplementariasUExtras != null)
                    acum += HorasComplementariasUExtras;
                if (HorasOrdinarias != null)
                    acum += HorasOrdinarias;
                return acum == 0 || acum == null ? null : acum.Value.Redondear();
            }
        }

        public TrabajadorDto Trabajador
        {
            get { return this.trabajadorListDto; }
            set { this.trabajadorListDto = value; }
        }

        public FichaDto Ficha
        {
            get { return this.fichaListDto; }
            set { this.fichaListDto = value; }
        }
    }
}
