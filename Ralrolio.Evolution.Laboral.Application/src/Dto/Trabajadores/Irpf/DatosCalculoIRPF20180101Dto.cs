/*
 * Builds the personal and family minimum by overriding MinimoPersonalYFamiliar. It adds an
 * age-based taxpayer amount, descendant amounts by position and age, and ascendant amounts split
 * by CONVIVENCIA. It also adds disability and assistance amounts for the taxpayer, descendants and
 * ascendants. Each accumulator is zeroed before its loop and passed through REDONDEAR1, and every
 * partial total ends up in MINPERFA, which later withholding steps read.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf {
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20180101Dto : DatosCalculoIRPFDto {
        public DatosCalculoIRPF20180101Dto() : base() { }

        protected override void MinimoPersonalYFamiliar() {
            MINPER = 5550;
            // Age is ANYO minus birth year: for ANYO 2018 and ANOPER 1950 the difference is 68, so
            // _65PER is 1150, _75PER is 0 and MINCON becomes 5550 + 1150 = 6700.
            _65PER = (ANYO - ANOPER) > 64 ? 1150 : 0;
            _75PER = (ANYO - ANOPER) > 74 ? 1400 : 0;
            MINCON = MINPER + _65PER + _75PER;
            MINDESG = 0;
            MINDES3 = 0;
            int i = 0;
            // A descendant counts if it is under 25 by birth or adoption year, or disabled at any
            // age; the position counter i follows this filtered list, not DESCENDIENTES.
            IList<DatosCalculoDescendienteDto> listaDescendientes = DESCENDIENTES.Where(x => ANYO - x.ANODES < 25 || ANYO - x.ANOADOP < 25 || x.DISCADES != DISCAPACIDAD.SinDiscapacidad).ToList();
            foreach (DatosCalculoDescendienteDto descendiente in listaDescendientes)
            {
                // Only the first 16 filtered descendants add to MINDESG, while the under-three
                // amount below is added for every one of them.
                if (i < 16)
                {
                    // Positions 0, 1 and 2 get 2400, 2700 and 4000 when under 25 by birth year or
                    // disabled; every other case, including the fourth and later, gets 4500. Three
                    // children under 25, each with ENTERO 1, give 2400 + 2700 + 4000 = 9100.
                    if (i == 0 && ((ANYO - descendiente.ANODES) < 25 || descendiente.DISCADES != DISCAPACIDAD.SinDiscapacidad))
                        MINDESG += 2400 * descendiente.ENTERO;
                    else if (i == 1 && ((ANYO - descendiente.ANODES) < 25 || descendiente.DISCADES != DISCAPACIDAD.SinDiscapacidad))
                        MINDESG += 2700 * descendiente.ENTERO;
                    else if (i == 2 && ((ANYO - descendiente.ANODES) < 25 || descendiente.DISCADES != DISCAPACIDAD.SinDiscapacidad))
                        MINDESG += 4000 * descendiente.ENTERO;
                    else
                        MINDESG += 4500 * descendiente.ENTERO;
                }
                // With ANYO 2018, birth years 2016 to 2018 qualify; an adoption qualifies the same
                // way only when ANOADOP is not before ANODES.
                if (descendiente.ANODES > ANYO - 3)
                    MINDES3 += 2800 * descendiente.ENTERO;
                else if (descendiente.ANOADOP >= descendiente.ANODES && descendiente.ANOADOP > ANYO - 3)
                    MINDES3 += 2800 * descendiente.ENTERO;
                i++;
            }
            MINDESG = REDONDEAR1(MINDESG);
            MINDES3 = REDONDEAR1(MINDES3);
            MINDES = MINDESG + MINDES3;
            i = 0;
            _65AS = 0;
            _75AS = 0;
            foreach (DatosCalculoAscendienteDto ascendiente in ASCENDIENTES.Where(asc => asc.CONVIVENCIA != 0))
            {
                // CONVIVENCIA is the divisor here, and the filter above keeps it non-zero; an
                // ascendant aged 75 or more gets both the 65 and the 75 amounts.
                if (ascendiente.EDADAS >= 65 || ascendiente.DISCAS != DISCAPACIDAD.SinDiscapacidad)
                    _65AS += 1150 / ascendiente.CONVIVENCIA;
                // _75AS is reset together with _65AS before this loop.
                if (ascendiente.EDADAS >= 75)
                    _75AS += 1400 / ascendiente.CONVIVENCIA;
            }
            _65AS = REDONDEAR1(_65AS);
            _75AS = REDONDEAR1(_75AS);
            MINAS = _65AS + _75AS;
            if (DISCAPER == DISCAPACIDAD.SuperiorIgual65)
                DISPER = 9000;
            else if (DISCAPER == DISCAPACIDAD.Superior33Inferior65)
                DISPER = 3000;
            else
                DISPER = 0;
            // Assistance is added for a disability of 65% or more, or for the 33-to-65 band only
            // when MOVILPER is set.
            if (DISCAPER == DISCAPACIDAD.SuperiorIgual65 || (DISCAPER == DISCAPACIDAD.Superior33Inferior65 && MOVILPER))
                ASISPER = 3000;
            else
                ASISPER = 0;
            MINDISC = DISPER + ASISPER;
            DISDES = 0;
            ASISDES = 0;
            i = 0;
            // This loop walks the whole DESCENDIENTES list with no age filter, so disability
            // amounts apply at any age. ASISDES is reset before it.
            foreach (DatosCalculoDescendienteDto descendiente in DESCENDIENTES)
            {
                if (i < 16)
                {
                    // Amounts scale by ENTERO; in the 33-to-65 band the 3000 assistance also needs
                    // MOVILDES.
                    if (descendiente.DISCADES == DISCAPACIDAD.SuperiorIgual65)
                    {
                        DISDES += 9000 * descendiente.ENTERO;
                        ASISDES += 3000 * descendiente.ENTERO;
                    }
                    else if (descendiente.DISCADES == DISCAPACIDAD.Superior33Inferior65)
                    {
                        DISDES += 3000 * descendiente.ENTERO;
                        ASISDES = ASISDES + (descendiente.MOVILDES ? 3000 * descendiente.ENTERO : 0);
                    }
                }
                i++;
            }
            DISDES = REDONDEAR1(DISDES);
            ASISDES = REDONDEAR1(ASISDES);
            DISAS = 0;
            ASISAS = 0;
            i = 0;
            // Like the earlier loop, this one skips ascendants with CONVIVENCIA zero.
            foreach (DatosCalculoAscendienteDto ascendiente in ASCENDIENTES.Where(asc => asc.CONVIVENCIA != 0))
            {
                // Only the first seven ascendants that pass the filter add disability amounts.
                if (i < 7)
                {
                    if (ascendiente.DISCAS == DISCAPACIDAD.SuperiorIgual65)
                    {
                        DISAS += 9000 / ascendiente.CONVIVENCIA;
                        ASISAS += 3000 / ascendiente.CONVIVENCIA;
                    }
                    else if (ascendiente.DISCAS == DISCAPACIDAD.Superior33Inferior65)
                    {
                        DISAS += 3000 / ascendiente.CONVIVENCIA;
                        ASISAS = ASISAS + (ascendiente.MOVILAS ? 3000 / ascendiente.CONVIVENCIA : 0);
                    }
                }
                i++;
            }
            DISAS = REDONDEAR1(DISAS);
            ASISAS = REDONDEAR1(ASISAS);
            // MDISDEAS gathers descendant and ascendant amounts, MINDIS adds the taxpayer's
            // MINDISC, and MINPERFA is the grand total.
            MDISDEAS = DISDES + DISAS + ASISDES + ASISAS;
            MINDIS = MINDISC + MDISDEAS;
            MINPERFA = MINCON + MINDES + MINAS + MINDIS;
        }
    }
}
