/*
 * Brings the contract catalogue in the database to a known state by inserting or editing specific
 * Contrato, CaracterContrato and ModalidadContrato rows. Update is the single entry point and runs
 * a fixed sequence of blocks. Each block is guarded by a count query, so running it again leaves
 * rows that are already correct alone. Two private helpers load every Contrato into memory to set
 * time flags and to mark two descriptions as obsolete. New contracts are linked to TipoContrato,
 * JornadaContrato, ModalidadContrato and CaracterContrato rows found by their Value, so those rows
 * must already be stored when a block runs. SaveChanges is called only after inserting lookup
 * rows; other additions and edits stay pending on the context.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using ContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ContratoEnum;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Holds no state of its own. All work happens inside Update against the context passed in, so
    /// one instance can serve any number of runs.
    /// </summary>
    internal class ContratosUpdater : IUpdater
    {
        /// <summary>
        /// Returns the same fixed timestamp on every read, building a new DateTime each time.
        /// Nothing in this class reads it.
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2024, 07, 17, 11, 00, 00);

        /// <summary>
        /// Works with any DbContext that maps these entity types and reaches them only through
        /// context.Set&lt;T&gt;(). The Count() guards run as database queries, so a row added
        /// earlier in this call but not yet saved is not counted. Blocks run top to bottom, and
        /// later ones look up rows that earlier ones insert and save.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            #region Actualizaciones 2020

            // Inserts the code 0 contract only when the database has no row with that code.
            if (context.Set<Contrato>().Where(c => c.Codigo == 0).Count() == 0)
            {
                // The factory supplies the new instance. Every field not set below keeps whatever
                // value the factory gave it.
                var ContratoSinCodigo = ContratoFactory.CreateContrato();
                // The guard above tests the literal 0, while the value stored comes from
                // ContratoEnum_0. The block stays idempotent only while both name the same number.
                ContratoSinCodigo.Codigo = (int)ContratoEnum.ContratoEnum_0;
                ContratoSinCodigo.Descripcion = "Personal sin contrato laboral";
                // FirstOrDefault yields null when no TipoContrato with this Value is stored, and
                // that null is what gets passed to AssignTipoContrato. The same holds for every
                // lookup in this method.
                ContratoSinCodigo.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.SinTipo).FirstOrDefault());
                ContratoSinCodigo.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.SinJornada).FirstOrDefault());
                // AddOrUpdate without an identifier expression matches on the entity's primary key
                // rather than on Codigo. The Count guard above is what keeps a second code 0 row
                // from being added.
                context.Set<Contrato>().AddOrUpdate(ContratoSinCodigo);
            }

            //CaracterContrato
            if (context.Set<CaracterContrato>().Where(x => x.Value == CaracterContratoEnum.Codificadas).Count() == 0)
            {
                var codificadas = ContratoFactory.CreateCaracterContrato(CaracterContratoEnum.Codificadas);
                context.Set<CaracterContrato>().AddOrUpdate(codificadas);
                // Saved at once because the lookups further down query the database, and they
                // would not find a CaracterContrato that was added but not saved. SaveChanges also
                // flushes everything else pending on the context, such as the code 0 contract
                // added just above.
                context.SaveChanges();
            }
            // Each ModalidadContrato block checks one enum value and saves right away. This lets
            // the contract blocks below, starting with code 404, find these modalities in the same
            // run.
            if (context.Set<ModalidadContrato>().Where(x => x.Value == ModalidadContratoEnum.Obsoletos_13).Count() == 0)
            {
                // The string is the modality code handed to the factory alongside the enum value
                // that later lookups search by; both are stored as given.
                var obsoletos = ContratoFactory.CreateModalidadContrato("13", ModalidadContratoEnum.Obsoletos_13);
                context.Set<ModalidadContrato>().AddOrUpdate(obsoletos);
                context.SaveChanges();
            }
            if (context.Set<ModalidadContrato>().Where(x => x.Value == ModalidadContratoEnum.Indefinido_Labora_13).Count() == 0)
            {
                var obsoletos = ContratoFactory.CreateModalidadContrato("14", ModalidadContratoEnum.Indefinido_Labora_13);
                context.Set<ModalidadContrato>().AddOrUpdate(obsoletos);
                context.SaveChanges();
            }
            if (context.Set<ModalidadContrato>().Where(x => x.Value == ModalidadContratoEnum.Temporal_Labora_14).Count() == 0)
            {
                var obsoletos = ContratoFactory.CreateModalidadContrato("15", ModalidadContratoEnum.Temporal_Labora_14);
                context.Set<ModalidadContrato>().AddOrUpdate(obsoletos);
                context.SaveChanges();
            }

            // Creates the code 404 contract when missing. It gets the Obsoletos_13 modality saved
            // above and no character.
            if (context.Set<Contrato>().Where(c => c.Codigo == 404).Count() == 0)
            {
                var ContratoInvestigador = ContratoFactory.CreateContrato();
                ContratoInvestigador.Codigo = 404;
                ContratoInvestigador.Descripcion = "Personal investigador predoctoral en formación";
                // Observaciones copies the description text set on the previous line.
                ContratoInvestigador.Observaciones = ContratoInvestigador.Descripcion;
                ContratoInvestigador.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                ContratoInvestigador.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Completo).FirstOrDefault());
                ContratoInvestigador.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Obsoletos_13).FirstOrDefault());
                ContratoInvestigador.AssignCaracterContrato(null);
                context.Set<Contrato>().AddOrUpdate(ContratoInvestigador);
            }
            // Clears the character of an existing single 404 row. A 404 inserted just above is
            // still unsaved, so the database count here is 0 and this block only acts on a row
            // from an earlier run. With duplicate 404 rows the block is skipped.
            if (context.Set<Contrato>().Where(c => c.Codigo == 404).Count() == 1)
            {
                if (context.Set<Contrato>().Where(c => c.Codigo == 404).FirstOrDefault().Caracter != null)
                {
                    // Queried again rather than reused. Within one context EF returns the same
                    // tracked instance for the same key, so this is the row whose Caracter was
                    // just tested.
                    var ContratoInvestigador = context.Set<Contrato>().Where(c => c.Codigo == 404).FirstOrDefault();
                    ContratoInvestigador.AssignCaracterContrato(null);
                    // The row is already tracked, so AddOrUpdate matches it by key and the cleared
                    // Caracter is kept for the next save.
                    context.Set<Contrato>().AddOrUpdate(ContratoInvestigador);
                }
            }


            // Runs on every call while exactly one code 339 row exists. Each time it reassigns the
            // INCORRECTO_SU jornada and sets TiempoParcial to false. No row is created when 339 is
            // missing.
            if (context.Set<Contrato>().Where(x => x.Codigo == 339).Count() == 1)
            {
                var ContratoAyudaDomicilio = context.Set<Contrato>().Where(c => c.Codigo == 339).FirstOrDefault();
                ContratoAyudaDomicilio.AssignJornadaContrato(context.Set<JornadaContrato>().Where(x => x.Value == JornadaContratoEnum.INCORRECTO_SU).FirstOrDefault());
                ContratoAyudaDomicilio.TiempoParcial = false;
                context.Set<Contrato>().AddOrUpdate(ContratoAyudaDomicilio);
            }
            
            #endregion

            #region Actualizaciones 2021 Ecuación Temporal
            // The flag pass runs before the description changes below. Both helpers edit tracked
            // entities in memory and leave their changes pending on the context.
            UpdateContratoTiempoCompletoTiempoParcial(context);
            UpdateContrato401_501(context);

            // Matches only when exactly one 402 row has a different description. Once the new text
            // is saved that count is 0, and later runs skip the block.
            if (context.Set<Contrato>().Where(x => x.Codigo == 402 && x.Descripcion != "Duración Determinada a tiempo completo. Eventual circustancias de la producción.").Count() == 1)
            {
                // No AddOrUpdate follows these edits. The entity is tracked, so change detection
                // picks them up at the next save.
                var contratoTemporal = context.Set<Contrato>().Where(x => x.Codigo == 402).FirstOrDefault();
                contratoTemporal.Descripcion = "Duración Determinada a tiempo completo. Eventual circustancias de la producción.";
                // The modality becomes the Indefinido_Labora_13 row, which the earlier modality
                // block saved if it was missing.
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Indefinido_Labora_13).FirstOrDefault());
                contratoTemporal.RealDecreto = "RDL 32/2021 de 28 de diciembre";
                contratoTemporal.Observaciones = "Temporal a tiempo completo. Contrato de formación en alternacia. Art. 11.2 del Estatuto Trabajadores";
            }

            // Codes 970, 980 and 990 follow one pattern. Each is inserted only when absent, with
            // both time flags false, no decree or observations, and the SinTipo and SinJornada
            // lookups.
            if (context.Set<Contrato>().Where(c => c.Codigo == 970).Count() == 0)
            {
                var ContratoAdscripcionColaboracionSocial = ContratoFactory.CreateContrato();
                ContratoAdscripcionColaboracionSocial.Codigo = 970;
                ContratoAdscripcionColaboracionSocial.Descripcion = "Adscripción a Colaboración Social";
                ContratoAdscripcionColaboracionSocial.Observaciones = null;
                ContratoAdscripcionColaboracionSocial.RealDecreto = null;
                ContratoAdscripcionColaboracionSocial.TiempCompleto = false;
                ContratoAdscripcionColaboracionSocial.TiempoParcial = false;
                ContratoAdscripcionColaboracionSocial.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.SinTipo).FirstOrDefault());
                ContratoAdscripcionColaboracionSocial.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.SinJornada).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(ContratoAdscripcionColaboracionSocial);
            }

            if (context.Set<Contrato>().Where(c => c.Codigo == 980).Count() == 0)
            {
                var ContratoAdscripcion = ContratoFactory.CreateContrato();
                // The stored number comes from the enum cast, while the guard above compares with
                // the literal 980. The two must name the same value for the guard to stop repeat
                // inserts.
                ContratoAdscripcion.Codigo = (int)ContratoEnum.ContratoEnum_980;
                ContratoAdscripcion.Descripcion = "Jubilación especial a los 64 años";
                ContratoAdscripcion.Observaciones = null;
                ContratoAdscripcion.RealDecreto = null;
                ContratoAdscripcion.TiempCompleto = false;
                ContratoAdscripcion.TiempoParcial = false;
                ContratoAdscripcion.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.SinTipo).FirstOrDefault());
                ContratoAdscripcion.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.SinJornada).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(ContratoAdscripcion);
            }

            if (context.Set<Contrato>().Where(c => c.Codigo == 990).Count() == 0)
            {
                var ContratoAdscripcion = ContratoFactory.CreateContrato();
                ContratoAdscripcion.Codigo = (int)ContratoEnum.ContratoEnum_990;
                ContratoAdscripcion.Descripcion = "Otros contratos";
                ContratoAdscripcion.Observaciones = null;
                ContratoAdscripcion.RealDecreto = null;
                ContratoAdscripcion.TiempCompleto = false;
                ContratoAdscripcion.TiempoParcial = false;
                ContratoAdscripcion.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.SinTipo).FirstOrDefault());
                ContratoAdscripcion.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.SinJornada).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(ContratoAdscripcion);
            }

            // Creates code 405 when absent. Otherwise, when exactly one row exists, its
            // description is rewritten on every run. With two or more 405 rows neither branch
            // runs.
            if (context.Set<Contrato>().Where(c => c.Codigo == 405).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 405;
                contratoTemporal.Descripcion = "Duración determinada a tiempo completo. Mejora de la ocupabilidad y la inserción laboral";
                contratoTemporal.Observaciones = "Contrato de trabajo formalizado para una entidad sin ánimo de lucro";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = true;
                contratoTemporal.TiempoParcial = false;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Completo).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Eventual).FirstOrDefault());
                // The character is looked up by Interinidad. If that CaracterContrato row is not
                // in the database, null is assigned.
                contratoTemporal.AssignCaracterContrato(context.Set<CaracterContrato>().Where(c => c.Value == CaracterContratoEnum.Interinidad).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }
            else if (context.Set<Contrato>().Where(c => c.Codigo == 405).Count() == 1)
            {
                var contratoTemporal = context.Set<Contrato>().Where(x => x.Codigo == 405).FirstOrDefault();
                contratoTemporal.Descripcion = "Duración determinada a tiempo completo. Mejora de la ocupabilidad y la inserción laboral";
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            // Same create-or-rewrite pattern as 405, applied to the part-time code 505.
            if (context.Set<Contrato>().Where(c => c.Codigo == 505).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 505;
                contratoTemporal.Descripcion = "Duración determinada a tiempo parcial. Mejora de la ocupabilidad";
                contratoTemporal.Observaciones = "Contrato de trabajo formalizado para una entidad sin ánimo de lucro";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = false;
                contratoTemporal.TiempoParcial = true;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.SinJornada).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Eventual).FirstOrDefault());
                contratoTemporal.AssignCaracterContrato(context.Set<CaracterContrato>().Where(c => c.Value == CaracterContratoEnum.Interinidad).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }
            else if (context.Set<Contrato>().Where(c => c.Codigo == 505).Count() == 1)
            {
                var contratoTemporal = context.Set<Contrato>().Where(x => x.Codigo == 505).FirstOrDefault();
                // Overwrites the description on every run while exactly one 505 row exists.
                contratoTemporal.Descripcion = "Duración determinada a tiempo parcial. Mejora de la ocupabilidad y la inserción laboral";
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            // From here on each block only inserts a missing code and never edits an existing row.
            // Changing these values therefore affects only databases where the code is not yet
            // stored.
            if (context.Set<Contrato>().Where(c => c.Codigo == 406).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 406;
                contratoTemporal.Descripcion = "Duración determinada a tiempo completo vinculado a programas financiados con fondos europeos";
                contratoTemporal.Observaciones = "Contratación del Plan de Recuperación, Transformación y Resiliencia y Fondos de la Unión Europea";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = true;
                contratoTemporal.TiempoParcial = false;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Completo).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Ordinario).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            // Part-time counterpart of 406: TiempoParcial is true and the jornada is SinJornada,
            // with the same Ordinario modality.
            if (context.Set<Contrato>().Where(c => c.Codigo == 506).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 506;
                contratoTemporal.Descripcion = "Duración determinada a tiempo parcial vinculado a programas financiados con fondos europeos";
                contratoTemporal.Observaciones = "Contratación del Plan de Recuperación, Transformación y Resiliencia y Fondos de la Unión Europea";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = false;
                contratoTemporal.TiempoParcial = true;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.SinJornada).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Ordinario).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            // Codes 407/507, 409/509 and 413/513 come in full-time/part-time pairs. The 4xx row
            // sets TiempCompleto and jornada Completo; the 5xx row sets TiempoParcial and jornada
            // Parcial.
            if (context.Set<Contrato>().Where(c => c.Codigo == 407).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 407;
                contratoTemporal.Descripcion = "Artístico de duración determinada a tiempo completa de las personas artistas que desarrollan su actividad en las artes escénicas, audiovisuales y musicales, así como las personas que realizan actividades técnicas o auxiliares";
                contratoTemporal.Observaciones = "Contratación de artistas en espectáculos públicos y personal técnico o auxiliar";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = true;
                contratoTemporal.TiempoParcial = false;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Completo).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Eventual).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            if (context.Set<Contrato>().Where(c => c.Codigo == 507).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 507;
                contratoTemporal.Descripcion = "Artístico de duración determinada a tiempo parcial de las personas artistas que desarrollan su actividad en las artes escénicas, audiovisuales y musicales, así como las personas que realizan actividades técnicas o auxiliares";
                contratoTemporal.Observaciones = "Contratación del Plan de Recuperación, Transformación y Resiliencia y Fondos de la Unión Europea";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = false;
                contratoTemporal.TiempoParcial = true;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Parcial).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Eventual).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            if (context.Set<Contrato>().Where(c => c.Codigo == 409).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 409;
                contratoTemporal.Descripcion = "Contratación a tiempo completo del personal laboral docente e investigador de las universidades ";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = true;
                contratoTemporal.TiempoParcial = false;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Completo).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Eventual).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            if (context.Set<Contrato>().Where(c => c.Codigo == 509).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 509;
                contratoTemporal.Descripcion = "Contratación a tiempo parcial del personal laboral docente e investigador de las universidades";
                contratoTemporal.Observaciones = "Contratación del Plan de Recuperación, Transformación y Resiliencia y Fondos de la Unión Europea";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = false;
                contratoTemporal.TiempoParcial = true;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Parcial).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Eventual).FirstOrDefault());
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            // Code 521 uses the Obsoletos tipo and the FormacionAprendizaje modality, and clears
            // the character explicitly.
            if (context.Set<Contrato>().Where(c => c.Codigo == 521).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 521;
                contratoTemporal.Descripcion = "Formación alternancia / aprendizaje. Tiempo parcial";
                contratoTemporal.Observaciones = "Temporal a tiempo parcial. Contrato de formación en alternancia. Art. 11.2. del Estatuto Trabajadores";
                contratoTemporal.RealDecreto = "RDL 32/2021, 28 de diciembre";
                contratoTemporal.TiempCompleto = false;
                contratoTemporal.TiempoParcial = true;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Obsoletos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Parcial).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.FormacionAprendizaje).FirstOrDefault());
                contratoTemporal.AssignCaracterContrato(null);
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            // Code 412 reuses the Obsoletos_13 modality that was saved near the top of the method.
            if (context.Set<Contrato>().Where(c => c.Codigo == 412).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 412;
                contratoTemporal.Descripcion = "Acceso de personal investigador doctor";
                contratoTemporal.Observaciones = "Acceso de personal investigador doctor. Art. 22 Ley 14/2011";
                contratoTemporal.RealDecreto = null;
                contratoTemporal.TiempCompleto = true;
                contratoTemporal.TiempoParcial = false;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Obsoletos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Completo).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Obsoletos_13).FirstOrDefault());
                contratoTemporal.AssignCaracterContrato(null);
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            // 413 and 513 link to Temporal_Labora_14, another modality that was inserted and saved
            // earlier in this run if it was missing.
            if (context.Set<Contrato>().Where(c => c.Codigo == 413).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 413;
                contratoTemporal.Descripcion = "Duración determinada a tiempo completo. Deportistas profesionales";
                contratoTemporal.Observaciones = "Duración determinada a tiempo completo. Deportistas profesionales";
                contratoTemporal.RealDecreto = "RDL 1006/1985, 26 de junio";
                contratoTemporal.TiempCompleto = true;
                contratoTemporal.TiempoParcial = false;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Completo).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Temporal_Labora_14).FirstOrDefault());
                contratoTemporal.AssignCaracterContrato(null);
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }

            if (context.Set<Contrato>().Where(c => c.Codigo == 513).Count() == 0)
            {
                var contratoTemporal = ContratoFactory.CreateContrato();
                contratoTemporal.Codigo = 513;
                contratoTemporal.Descripcion = "Duración determinada a tiempo parcial. Deportistas profesionales";
                contratoTemporal.Observaciones = "Duración determinada a tiempo parcial. Deportistas profesionales";
                contratoTemporal.RealDecreto = "RDL 1006/1985, 26 de junio";
                contratoTemporal.TiempCompleto = false;
                contratoTemporal.TiempoParcial = true;
                contratoTemporal.AssignTipoContrato(context.Set<TipoContrato>().Where(t => t.Value == TipoContratoEnum.Meritos).FirstOrDefault());
                contratoTemporal.AssignJornadaContrato(context.Set<JornadaContrato>().Where(t => t.Value == JornadaContratoEnum.Parcial).FirstOrDefault());
                contratoTemporal.AssignModalidadContrato(context.Set<ModalidadContrato>().Where(t => t.Value == ModalidadContratoEnum.Temporal_Labora_14).FirstOrDefault());
                contratoTemporal.AssignCaracterContrato(null);
                context.Set<Contrato>().AddOrUpdate(contratoTemporal);
            }
            #endregion
        }

        /// <summary>
        /// Marks two legacy descriptions as obsolete. For example, a 401 row described as "Duración
        /// determinada a Tiempo completo." becomes "Duración determinada a Tiempo completo.
        /// (Obsoleto)". That text no longer equals the one searched for, so a second run appends
        /// nothing.
        /// </summary>
        private void UpdateContrato401_501<TContext>(TContext context) where TContext : DbContext
        {
            // The first ToList loads every Contrato row, so the filter runs in memory with
            // ordinal, case-sensitive equality rather than the database collation. The second
            // ToList is needed for List.ForEach, and the edits stay pending on tracked entities.
            context.Set<Contrato>().ToList()
                .Where(x =>
                (x.Codigo == 401 && x.Descripcion == "Duración determinada a Tiempo completo.") ||
                (x.Codigo == 501 && x.Descripcion == "Duración determinada a tiempo parcial. Obra o Servicio determinado")).ToList()
                .ForEach(x => x.Descripcion += " (Obsoleto)");
        }

        /// <summary>
        /// Normalizes the TiempCompleto and TiempoParcial flags for fixed lists of codes. All
        /// Contrato rows are loaded once and shared by the four passes. Each pass touches only rows
        /// whose flag still differs from the target, so after one run later runs find nothing to
        /// change.
        /// </summary>
        private void UpdateContratoTiempoCompletoTiempoParcial<TContext>(TContext context) where TContext : DbContext
        {
            // The query reads the database, so contracts added earlier in this call and not yet
            // saved, such as a new 404, are not in this list.
            var contratos = context.Set<Contrato>().ToList();

            // Clears TiempoParcial on the listed codes. For example, a row with the
            // ContratoEnum_510 code and TiempoParcial true ends with it false; a row already false
            // is skipped.
            contratos.Where(x => x.TiempoParcial && (
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_200 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_209 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_230 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_239 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_250 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_289 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_510 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_518 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_520 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_530 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_541)).ToList().ForEach(x => x.TiempoParcial = false);
            // Clears TiempCompleto on the ContratoEnum_420 code only.
            contratos.Where(x => x.TiempCompleto && x.Codigo == (int)ContratoEnum.ContratoEnum_420).ToList().ForEach(x => x.TiempCompleto = false);

            // Sets TiempCompleto on the listed codes, including ContratoEnum_404. A 404 inserted
            // earlier in the same call is not in the loaded list and is not touched by this pass
            // in that call.
            contratos.Where(x => !x.TiempCompleto && (
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_401 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_402 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_403 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_408 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_450 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_452 ||
                                     x.Codigo == (int)ContratoEnum.ContratoEnum_404)).ToList().ForEach(x => x.TiempCompleto = true);
            // Sets TiempoParcial on the ContratoEnum_502 code only, leaving rows where it is
            // already true untouched.
            contratos.Where(x => !x.TiempoParcial && x.Codigo == (int)ContratoEnum.ContratoEnum_502).ToList().ForEach(x => x.TiempoParcial = true);
        }
    }
}
