/*
 * Holds one record pairing a CCC value with a centre's name, numeric IdCentro and Tipo, plus four
 * independent boolean flags. Every property is a plain get/set over a private backing field with
 * no validation, so any value, null strings included, is stored as given.
 */
using Ralrolio.Evolution.Application.Dto;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Impresos
{
	public class InfoCCCDeCentrosDto
	{
        private string _cCC;

        public string CCC
        {
            get { return _cCC; }
            set { _cCC = value; }
        }


        private string _centro;

        public string Centro
        {
            get { return _centro; }
            set { _centro = value; }
        }


        private int _idCentro;

        public int IdCentro
        {
            get { return _idCentro; }
            set { _idCentro = value; }
        }


        private string _tipo;

        public string Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }

        
        /// <summary>
        /// Yields CCC unchanged, so while CCC is unset the result is null rather than an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return this.CCC;
        }

        /// <summary>
        /// The monthly, semestral and annual flags are separate booleans, so nothing stops several,
        /// or none, being true together.
        /// </summary>
        private bool _flcPagoMensual;

        public bool FLCPagoMensual
        {
            get { return _flcPagoMensual; }
            set { _flcPagoMensual = value; }
        }

        private bool _flcPagoSemestral;

        public bool FLCPagoSemestral
        {
            get { return _flcPagoSemestral; }
            set { _flcPagoSemestral = value; }
        }

        private bool _flcPagoAnual;

        public bool FLCPagoAnual
        {
            get { return _flcPagoAnual; }
            set { _flcPagoAnual = value; }
        }

        private bool _flc1FundacionLaboralConstruccionAsturias;

        public bool FLC1FundacionLaboralConstruccionAsturias
        {
            get { return _flc1FundacionLaboralConstruccionAsturias; }
            set { _flc1FundacionLaboralConstruccionAsturias = value; }
        }
        
    }
}
