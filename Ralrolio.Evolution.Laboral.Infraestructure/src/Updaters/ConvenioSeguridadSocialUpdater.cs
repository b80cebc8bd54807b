/*
 * Brings the stored social security collective agreements, keyed by their Codigo string, to a
 * fixed state in three passes that Update runs in order. The first pass deletes rows by fixed Id,
 * the second inserts each listed code that is not yet stored, and the third rewrites three older
 * codes to their current form. All three passes share one DbSet field, which each pass points at
 * the given context's set before using it. Each pass saves its own changes, so a later pass
 * queries rows that an earlier pass has already written. Every insert or change is guarded by a
 * lookup on the old or new code, so a second run over the same data finds nothing left to do.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Update takes any DbContext type but uses only its ConvenioSeguridadSocial set, so the
    /// context passed in must map that entity.
    /// </summary>
    class ConvenioSeguridadSocialUpdater : IUpdater
    {
        /// <summary>
        /// Being expression-bodied, this builds a new DateTime with the same fixed value on every
        /// read; no method in this class reads it.
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2024, 12, 3, 13, 55, 0);
        /// <summary>
        /// Shared by the three passes, and reassigned from the context at the start of each one, so
        /// no pass depends on what a previous call left here; between calls it still holds the set
        /// of the last context used.
        /// </summary>
        private DbSet<ConvenioSeguridadSocial> convenioSeguridadSocialSet;

        /// <summary>
        /// The order of the three calls matters: the add pass inserts the Cataluña offices
        /// agreement under its short code and only the later modify pass turns it into the long
        /// one, and the remove pass runs first so its deletions are already saved when the add pass
        /// looks codes up.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Because this removal is saved before the add pass runs, if a deleted row carried a
            // code that the add pass lists, that code is seen as missing there and a fresh row is
            // inserted for it.
            RemoveConveniosSeguridadSocial(context);
            AnyadirConvenioSeguridadSocial(context);
            ModificarConvenioSeguridadSocial(context);
        }

        /// <summary>
        /// Each block queries the database for one code and, only if no row matches, adds a new
        /// entity with that code and an upper-cased description; existing rows keep their
        /// description, except in the two renaming cases further down.
        /// </summary>
        private void AnyadirConvenioSeguridadSocial<TContext>(TContext context) where TContext : DbContext
        {
            // Set by any add or change, so SaveChanges at the end runs only when this pass touched
            // something and commits all of its inserts together.
            var saveContext = false;
            convenioSeguridadSocialSet = context.Set<ConvenioSeguridadSocial>();

            // A LINQ query on the DbSet reads stored rows, not entities added earlier in this
            // method and not yet saved, so each code must be listed once here for a run to insert
            // it only once; the found row, if any, is kept for the upper-casing step below.
            var convenioCC = convenioSeguridadSocialSet.Where(x => x.Codigo == "28102145012018").FirstOrDefault();
            if (convenioCC == null)
            {
                var convenioProximidad = new ConvenioSeguridadSocial();
                convenioProximidad.Codigo = "28102145012018";
                // string.ToUpper() with no argument applies the current culture's casing rules, so
                // the text stored by any block depends on the culture of the process running the
                // update; accented letters such as Ó stay accented.
                convenioProximidad.Descripcion = "Convenio Colectivo del Sector de Ocio Educativo y Animación Sociocultural de la Comunidad de Madrid".ToUpper();
                convenioSeguridadSocialSet.Add(convenioProximidad);
                saveContext = true;
            }

            // Like convenioCC, this stays null when the row had to be created just above, because
            // it holds the query result and not the new entity.
            var convenioFinca = convenioSeguridadSocialSet.Where(x => x.Codigo == "99100135012013").FirstOrDefault();
            if (convenioFinca == null)
            {
                var convenioProximidad = new ConvenioSeguridadSocial();
                convenioProximidad.Codigo = "99100135012013";
                convenioProximidad.Descripcion = "Convenio Colectivo Estatal para las empresas de naturopatía y profesionales naturópatas".ToUpper();
                convenioSeguridadSocialSet.Add(convenioProximidad);
                saveContext = true;
            }

            // Besides adding this code, this block upper-cases the two descriptions looked up at
            // the top, and only when this code was itself missing. For example, with a stored row
            // for 28102145012018 whose description is mixed case and no row for 99100135072016,
            // one run adds the new row and upper-cases the old description; on the next run this
            // code exists, so the block is skipped.
            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99100135072016").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100135072016";
                // This literal is already upper case and is stored as written, without a ToUpper
                // call.
                convenio.Descripcion = "ACTIVIDADES FORESTALES";
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
                // Only a row that was already stored before this call reaches here, since a row
                // created above leaves convenioCC null.
                if (convenioCC != null)
                {
                    convenioCC.Descripcion = convenioCC.Descripcion.ToUpper();
                    saveContext = true;
                }
                if (convenioFinca != null)
                {
                    convenioFinca.Descripcion = convenioFinca.Descripcion.ToUpper();
                    saveContext = true;
                }
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "38100045012014").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "38100045012014";
                convenio.Descripcion = "Convenio Colectivo del comercio del metal de la provincia de Tenerife".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "181000465011981").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "181000465011981";
                convenio.Descripcion = "CONVENIO COLECTIVO PARA LA INDUSTRIA DE LA PANADERIA DE GRANADA".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99100145012014").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100145012014";
                convenio.Descripcion = "COMERCIO MINORISTA DE DROGUERIAS, HERBORISTERIAS Y PERFUMERIAS".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "20100035012014").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "20100035012014";
                // The trailing space inside the literal survives ToUpper and is stored as part of
                // the description.
                convenio.Descripcion = "ALOJAMIENTOS DE GUIPÚZCOA ".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "12100024012011").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "12100024012011";
                convenio.Descripcion = "Convenio Colectivo de Sector de ESTOMATÓLOGOS Y ODONTÓLOGOS de Castellón".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "80100085012017").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "80100085012017";
                convenio.Descripcion = "Convenio Colectivo de Sector de MADERA, CARPINTERIA, MUEBLE Y AFINES de Comunidad Valenciana".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            // ToUpper on a literal that is already upper case leaves it unchanged; the call only
            // keeps these blocks uniform.
            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "60888888888888").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "60888888888888";
                convenio.Descripcion = "EMPRESA NO SUSCRITA A CONVENIO".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "60777777777777").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "60777777777777";
                convenio.Descripcion = "CONVENIO DESCONOCIDO".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "60999999999999").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "60999999999999";
                convenio.Descripcion = "TRABAJADOR NO SUJETO A CONV. COLECTIVO".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            // The row with this code is changed in place rather than copied: its Codigo and
            // Descripcion are overwritten, keeping its Id.
            var convenioActividadesDiversas =
                convenioSeguridadSocialSet.Where(x => x.Codigo == "46000535011981").FirstOrDefault();
            // When the old code is not stored, for example after an earlier run already renamed
            // it, nothing happens and no row with the new code is created here.
            if (convenioActividadesDiversas != null)
            {
                convenioActividadesDiversas.Codigo = "80100165012019";
                convenioActividadesDiversas.Descripcion =
                    "Convenio Colectivo de Sector de COMERCIO DE ACTIVIDADES DIVERSAS de Comunidad Valenciana"
                        .ToUpper();
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99100235012020").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100235012020";
                convenio.Descripcion = "Centros y servicios veterinarios Publicado en el BOE 219 14/08/2020".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "05100055012019").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "05100055012019";
                convenio.Descripcion =
                    "CLÍNICAS Y CONSULTAS DE ODONTOLOGÍA Y ESTOMATOLOGÍA DE LA PROVINCIA DE ÁVILA".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99100265012021").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100265012021";
                convenio.Descripcion =
                    ("CONVENIO COLECTIVO ESTATAL DE EMPRESAS DE SERVICIOS AUXILIARES DE INFORMACIÓN, RECEPCIÓN"
                     + ", CONTROL DE ACCESOS Y COMPROBACIÓN DE INSTALACIONES").ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99100025032014").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100025032014";
                convenio.Descripcion = "Convenio colectivo para oficinas de farmacia".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "79001575011999").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "79001575011999";
                convenio.Descripcion =
                    "Aparcamientos, estacionamientos regulados de superficie, garajes, servicios de lavado y engrasado de Cataluña"
                        .ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99100155012015").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100155012015";
                convenio.Descripcion = "CONVENIO COLECTIVO ESTATAL DE ACCIÓN E INTERVENCIÓN SOCIAL 2022-2024".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "79100215012020").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "79100215012020";
                convenio.Descripcion = "Convenio Colectivo de ENSEÑANZA Y FORMACION NO REGLADA de Cataluña".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99018195012010").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99018195012010";
                convenio.Descripcion = "Notarios y personal empleado".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "28103225012022").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "28103225012022";
                convenio.Descripcion = "TRANSPORTE DE PASAJEROS EN TURISMO CON LICENCIA VTC DE MADRID".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "28102195012018").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "28102195012018";
                convenio.Descripcion =
                    "APARCAMIENTOS, GARAJES Y ESTACIONES TERMINALES DE AUTOBUSES DE LA COMUNIDAD DE MADRID".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "36105425012022").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "36105425012022";
                convenio.Descripcion = "COMERCIO VARIO DE PONTEVEDRA".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "37101315012020").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "37101315012020";
                convenio.Descripcion = "SERVICIOS SANITARIOS Y SOCIOSANITARIOS PRIVADOS".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "99100115012012").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100115012012";
                convenio.Descripcion = "SALAS DE FIESTAS, BAILE Y DISCOTECAS".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            if (convenioSeguridadSocialSet.Where(x => x.Codigo == "80100135012018").FirstOrDefault() == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "80100135012018";
                convenio.Descripcion = "EMPLEADOS/AS DE FINCAS URBANAS".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            // This entry is stored with this 13-digit code. ModificarConvenioSeguridadSocial
            // rewrites it to 79000375011994 in the next step. Because of that, both the 13-digit
            // code and the final one are checked here.
            var oficinasDespachos = convenioSeguridadSocialSet.Where(x => x.Codigo == "7900037501994" || x.Codigo == "79000375011994").FirstOrDefault();
            if (oficinasDespachos == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "7900037501994";
                convenio.Descripcion = "OFICINAS Y DESPACHOS CATALUÑA".ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            // The result is only checked for null; like the other lookups it sees stored rows
            // only.
            var organizadorasEventos = convenioSeguridadSocialSet.Where(x => x.Codigo == "99100305012024").FirstOrDefault();
            if (organizadorasEventos == null)
            {
                var convenio = new ConvenioSeguridadSocial();
                convenio.Codigo = "99100305012024";
                convenio.Descripcion = "Convenio colectivo del sector de las empresas organizadoras de eventos"
                    .ToUpper();
                convenioSeguridadSocialSet.Add(convenio);
                saveContext = true;
            }

            // One save covers every insert and edit above; when every code already exists and no
            // rename applies, the database is not written at all.
            if (saveContext)
            {
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes the agreements whose Id is in a fixed list and saves once if any were found; an
        /// Id with no stored row is simply absent from the result.
        /// </summary>
        private void RemoveConveniosSeguridadSocial<TContext>(TContext context) where TContext : DbContext
        {
            var saveContext = false;
            convenioSeguridadSocialSet = context.Set<ConvenioSeguridadSocial>();

            // ToList runs the query once and fills a fixed list, so the loop below removes
            // entities from a list and not from a query still being read; an Id matching nothing
            // adds no entry.
            var convenios = convenioSeguridadSocialSet.Where(x => x.Id.Equals(9854) ||
                                                                  x.Id.Equals(13676) ||
                                                                  x.Id.Equals(13678) ||
                                                                  x.Id.Equals(13681) ||
                                                                  x.Id.Equals(13687) ||
                                                                  x.Id.Equals(13690) ||
                                                                  x.Id.Equals(13693) ||
                                                                  x.Id.Equals(13695) ||
                                                                  x.Id.Equals(13697) ||
                                                                  x.Id.Equals(13699) ||
                                                                  x.Id.Equals(13712) ||
                                                                  x.Id.Equals(13714) ||
                                                                  x.Id.Equals(13716) ||
                                                                  x.Id.Equals(13721) ||
                                                                  x.Id.Equals(13724) ||
                                                                  x.Id.Equals(13729) ||
                                                                  x.Id.Equals(13733))
                .ToList();

            foreach (var convenio in convenios)
            {
                // Remove marks each loaded entity for deletion in the context; the rows are
                // deleted only when SaveChanges runs.
                context.Set<ConvenioSeguridadSocial>().Remove(convenio);
                saveContext = true;
            }

            // With an empty list the flag stays false, so no save is made.
            if (saveContext)
            {
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Rewrites three stored codes from an older form to a newer one, leaving the description
        /// and Id of each row as they are; each rename applies only when the old code is present,
        /// so a later run finds nothing to change.
        /// </summary>
        private void ModificarConvenioSeguridadSocial<TContext>(TContext context) where TContext : DbContext
        {
            var saveContext = false;
            convenioSeguridadSocialSet = context.Set<ConvenioSeguridadSocial>();

            // Codigo.Equals and == on this string property both become an equality test on the
            // column when the query is run, so the two styles used in this method match the same
            // rows.
            var convenioHosteleria =
                convenioSeguridadSocialSet.Where(x => x.Codigo.Equals("79000275011983")).FirstOrDefault();
            if (convenioHosteleria != null)
            {
                convenioHosteleria.Codigo = "79000275011992";
                saveContext = true;
            }

            var convenioMadera =
                convenioSeguridadSocialSet.Where(x => x.Codigo == "36001005031983").FirstOrDefault();
            if (convenioMadera != null)
            {
                convenioMadera.Codigo = "36001005011983";
                saveContext = true;
            }


            // The add pass inserts the Cataluña offices agreement under this 13-character code,
            // and its SaveChanges has already run when this lookup executes, so a first run finds
            // that new row here, stores it as 79000375011994 and saves it. On later runs no row
            // has the short code, this lookup returns null, and the add pass finds the long code
            // instead.
            var convenioOficinasyDespachos =
                convenioSeguridadSocialSet.Where(x => x.Codigo == "7900037501994").FirstOrDefault();
            if (convenioOficinasyDespachos != null)
            {
                convenioOficinasyDespachos.Codigo = "79000375011994";
                saveContext = true;
            }

            // As in the other passes, the save is skipped when none of the three old codes was
            // found.
            if (saveContext)
            {
                context.SaveChanges();
            }
        }
    }
}
