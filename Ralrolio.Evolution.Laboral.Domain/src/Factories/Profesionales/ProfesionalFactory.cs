/*
 * Creates Profesional objects marked as resident with FechaNacimiento set to the current local
 * time. The two-argument overload starts from the parameterless one, then adds NifCif and Nombre.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Profesionales {
    public class ProfesionalFactory {
        public static Profesional CreateProfesional() {
            return new Profesional(){ FechaNacimiento = DateTime.Now, Residente = true};
        }

        public static Profesional CreateProfesional(string nifCif, string nombre) {
            Profesional profesional = CreateProfesional();

            profesional.NifCif = nifCif;
            profesional.Nombre = nombre;
            // These assignments repeat the defaults after the base creation, so FechaNacimiento
            // ends up holding this later timestamp.
            profesional.FechaNacimiento = DateTime.Now;
            profesional.Residente = true;

            return profesional;
        }
    }
}
