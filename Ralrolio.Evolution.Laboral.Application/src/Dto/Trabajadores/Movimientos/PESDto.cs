/*
 * Models one PES record as plain strings: a constant header, thirty-three peculiarity codes and a
 * reserved field, none of them checked or formatted here. ToString is the only logic; it joins the
 * header and each field's Safe() result with no separator, so the record's whole layout is the
 * order of that concatenation. Nothing is computed from the values, and no field depends on
 * another.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento PES: peculiaridades solicitadas.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(PES))]
    public class PESDto : BaseDto
    {
        /// <summary>
        /// Read-only and constant, so every record ToString builds starts with these same three
        /// characters, whatever the other fields hold.
        /// </summary>
        public string CabeceraSegmentoPES
        {
            get { return "PES"; }
        }

        /// <summary>
        /// The thirty-three codes are independent settable strings with no length check here; each
        /// goes into ToString through Safe() as it stands. Because nothing separates them, a code
        /// that is longer or shorter than intended moves every later field's position in the
        /// output.
        /// </summary>
        public string CodigoPeculiaridadUno { get; set; }

        public string CodigoPeculiaridadDos { get; set; }

        public string CodigoPeculiaridadTres { get; set; }

        public string CodigoPeculiaridadCuatro { get; set; }

        public string CodigoPeculiaridadCinco { get; set; }

        public string CodigoPeculiaridadSeis { get; set; }

        public string CodigoPeculiaridadSiete { get; set; }

        public string CodigoPeculiaridadOcho { get; set; }

        public string CodigoPeculiaridadNueve { get; set; }

        public string CodigoPeculiaridadDiez { get; set; }

        public string CodigoPeculiaridadOnce { get; set; }

        public string CodigoPeculiaridadDoce { get; set; }

        public string CodigoPeculiaridadTrece { get; set; }

        public string CodigoPeculiaridadCatorce { get; set; }

        public string CodigoPeculiaridadQuince { get; set; }

        public string CodigoPeculiaridadDiecieis { get; set; }

        public string CodigoPeculiaridadDiecisiete { get; set; }

        public string CodigoPeculiaridadDieciocho { get; set; }

        public string CodigoPeculiaridadDiecinueve { get; set; }

        public string CodigoPeculiaridadVeinte { get; set; }

        public string CodigoPeculiaridadVeintiuno { get; set; }

        public string CodigoPeculiaridadVeintidos { get; set; }

        public string CodigoPeculiaridadVeintitres { get; set; }

        public string CodigoPeculiaridadVeinticuatro { get; set; }

        public string CodigoPeculiaridadVeinticinco { get; set; }

        public string CodigoPeculiaridadVeintiseis { get; set; }

        public string CodigoPeculiaridadVeintisiete { get; set; }

        public string CodigoPeculiaridadVeintiocho { get; set; }

        public string CodigoPeculiaridadVeintinueve { get; set; }

        public string CodigoPeculiaridadTreinta { get; set; }

        public string CodigoPeculiaridadTreintaiuno { get; set; }

        public string CodigoPeculiaridadTreintaidos { get; set; }

        public string CodigoPeculiaridadTreintaitres { get; set; }

        /// <summary>
        /// Reservado goes last, after Treintaitres, and gets the same Safe() treatment as the
        /// codes.
        /// </summary>
        public string Reservado { get; set; }

        public override string ToString()
        {
            // The order of these terms is the record layout: header, codes Uno to Treintaitres,
            // then Reservado. Moving, adding or removing a term moves everything written after it.
            // For example, if Safe returns "A1" for Uno, "B2" for Dos and empty text for all the
            // rest, the result is "PESA1B2".
            return CabeceraSegmentoPES
                + CodigoPeculiaridadUno.Safe()
                + CodigoPeculiaridadDos.Safe()
                + CodigoPeculiaridadTres.Safe()
                + CodigoPeculiaridadCuatro.Safe()
                + CodigoPeculiaridadCinco.Safe()
                + CodigoPeculiaridadSeis.Safe()
                + CodigoPeculiaridadSiete.Safe()
                + CodigoPeculiaridadOcho.Safe()
                + CodigoPeculiaridadNueve.Safe()
                + CodigoPeculiaridadDiez.Safe()
                + CodigoPeculiaridadOnce.Safe()
                + CodigoPeculiaridadDoce.Safe()
                + CodigoPeculiaridadTrece.Safe()
                + CodigoPeculiaridadCatorce.Safe()
                + CodigoPeculiaridadQuince.Safe()
                + CodigoPeculiaridadDiecieis.Safe()
                + CodigoPeculiaridadDiecisiete.Safe()
                + CodigoPeculiaridadDieciocho.Safe()
                + CodigoPeculiaridadDiecinueve.Safe()
                + CodigoPeculiaridadVeinte.Safe()
                + CodigoPeculiaridadVeintiuno.Safe()
                + CodigoPeculiaridadVeintidos.Safe()
                + CodigoPeculiaridadVeintitres.Safe()
                + CodigoPeculiaridadVeinticuatro.Safe()
                + CodigoPeculiaridadVeinticinco.Safe()
                + CodigoPeculiaridadVeintiseis.Safe()
                + CodigoPeculiaridadVeintisiete.Safe()
                + CodigoPeculiaridadVeintiocho.Safe()
                + CodigoPeculiaridadVeintinueve.Safe()
                + CodigoPeculiaridadTreinta.Safe()
                + CodigoPeculiaridadTreintaiuno.Safe()
                + CodigoPeculiaridadTreintaidos.Safe()
                + CodigoPeculiaridadTreintaitres.Safe()
                + Reservado.Safe();
        }
    }
}
