/*
 * Seeds holiday reference data: a fixed set of holiday types, then regional calendars for the year
 * before the current one and for the current one, each calendar carrying its regional and national
 * festivos. Populate drives the flow. It builds the types, then passes that one list to
 * PopulateCalendariosEspanya once per year. That method picks a year-specific regional builder,
 * then a year-specific national step that appends to the lists the builder created. The types list
 * is shared state: every festivo takes its type from it with Single, so the list must be complete
 * before any builder runs.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using System.Collections.Generic;
using System.Data.Entity;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters {
    /// <summary>
    /// Seeds the holiday types and, for the previous and the current calendar year, one Calendario
    /// per region code with its regional and national Festivo rows. Only the years 2015 and 2016
    /// have data in this class. Any other year contributes no calendars, so a run in 2018 seeds
    /// only the holiday types.
    /// </summary>
    public class CalendarioPopulater : IPopulater {
      
        /// <summary>
        /// Adds every entity to the given context and commits with a single SaveChanges at the end.
        /// Nothing here checks for rows that already exist. Calling it again on a populated
        /// database adds the same types and calendars a second time.
        /// </summary>
        public void Populate<TContext>(TContext context) where TContext : DbContext {
            // Reports progress before any work starts, so the message appears even if building the
            // data or saving later throws.
            PublisherInicioViewMessage.Send("Rellenando Calendarios ...");

            // Each TipoFestivoEnum value must appear exactly once in this list. Every festivo
            // below looks up its type with Single. A missing value makes Single throw because
            // nothing matches, and a duplicated value makes it throw because more than one
            // matches. The six entries are the full set the calendar builders may ask for, even
            // though only Estatal and Comunitaria are used here.
            IList<TipoFestivo> tipos = new List<TipoFestivo> {
                CalendarioFactory.CreateTipoFestivo(TipoFestivoEnum.Estatal),
                CalendarioFactory.CreateTipoFestivo(TipoFestivoEnum.Comunitaria),
                CalendarioFactory.CreateTipoFestivo(TipoFestivoEnum.Local),
                CalendarioFactory.CreateTipoFestivo(TipoFestivoEnum.Local2),
                CalendarioFactory.CreateTipoFestivo(TipoFestivoEnum.Vacacional),
                CalendarioFactory.CreateTipoFestivo(TipoFestivoEnum.Lectivo),
            };
            // The types are registered before the calendars. The festivos hold these same
            // TipoFestivo instances, so Entity Framework saves them as the shared type rows rather
            // than as new, separate objects.
            context.Set<TipoFestivo>().AddRange(tipos);

            // The previous and the current year are both built from the clock at run time. A run
            // during 2016 yields the 2015 and 2016 calendars. A run during 2017 yields the 2016
            // calendars plus an empty list for 2017. A run from 2018 on yields two empty lists.
            IList<Calendario> calendarios = PopulateCalendariosEspanya(DateTime.Now.Year-1, tipos);
            // Both years' lists are fully built before either is added to the context. If a
            // builder throws, for example because Single finds no matching type, the exception
            // leaves Populate at once. The context then holds only the types added above, and
            // SaveChanges is never reached. For a run during 2016, this call and the previous one
            // each return 19 calendars, one per region code from AN to NA.
            IList<Calendario> calendarios1 = PopulateCalendariosEspanya(DateTime.Now.Year, tipos);
            // An empty list passed to AddRange adds nothing, so years without data need no special
            // handling here.
            context.Set<Calendario>().AddRange(calendarios);
            // Festivos get no set of their own here. They reach the context as members of each
            // Calendario's Festivos collection, which AddRange adds along with the calendar. A
            // 2016 run therefore adds 38 calendars, 19 per year. Their festivo rows are included,
            // for example 12 for Andalucía 2015: 4 regional plus 8 national.
            context.Set<Calendario>().AddRange(calendarios1);
            // A single commit saves the types, calendars and festivos together. If the database
            // rejects it, none of the changes added in this call are persisted by it.
            context.SaveChanges();
        }

        /// <summary>
        /// Builds the calendars for one year and then appends the national holidays to each of
        /// them. The regional list must be created first, because the national step only extends
        /// calendars that already exist. For a year with no data the result is an empty list, never
        /// null.
        /// </summary>
        private static IList<Calendario> PopulateCalendariosEspanya(int year, IList<TipoFestivo> tiposFestivo) {
            // Declared without a value. C# still accepts the return below because every switch
            // branch, default included, assigns it first.
            IList<Calendario> calendarios;
            // Only 2015 and 2016 select their own builders. Every other year goes to the default
            // branch.
            switch (year) {
                // Matched only when Populate passes 2015. That happens as the previous year during
                // a 2016 run, or as the current year during a 2015 run.
                case 2015:
                    // Here year is 2015, so the builder's guard passes. It returns the 19 regional
                    // calendars, each holding only Comunitaria festivos.
                    calendarios = CreateCalendarios2015(year, tiposFestivo);
                    // Must follow the builder, because it only extends calendars already in the
                    // list; called first, it would loop over nothing. Afterwards the Andalucía
                    // 2015 calendar holds 4 + 8 = 12 festivos, and Canarias holds 3 + 8 = 11.
                    PopulateFestivosEstatales2015(calendarios, tiposFestivo);
                    // Leaves the switch with calendarios holding the extended 2015 list. C# does
                    // not allow falling through into the 2016 case.
                    break;
                // Reached as the current year during a 2016 run, or as the previous year during a
                // 2017 run.
                case 2016:
                    // This case is the only call path on which the 2016 builder's guard lets its
                    // body run. So the fixed 29 February date for Andalucía is built only when
                    // year is 2016.
                    calendarios = CreateCalendarios2016(year, tiposFestivo);
                    // Appends the 2016 national set to each calendar from the line above. Asturias
                    // 2016, for example, ends with 6 regional plus 8 national festivos, 14 in all.
                    PopulateFestivosEstatales2016(calendarios, tiposFestivo);
                    // Ends the 2016 case; calendarios now holds the 19 extended 2016 calendars.
                    break;
                // The 2016 builders return an empty list for any year other than 2016, and the
                // national step then loops over nothing. So for an unknown year this branch yields
                // no calendars rather than copying the 2016 dates into that year.
                default:
                    // Any int reaches this call, such as 2014 from a 2015 run or 2017 from a 2017
                    // run. The guard returns a new empty list before any festivo is built, so no
                    // Single lookup on the types runs for these years.
                    calendarios = CreateCalendarios2016(year, tiposFestivo);
                    // The foreach inside iterates zero times over the empty list, so nothing is
                    // appended and no cast on Festivos is attempted.
                    PopulateFestivosEstatales2016(calendarios, tiposFestivo);
                    // calendarios holds the fresh empty list from the guard. Populate passes it on
                    // to AddRange unchanged.
                    break;
            }

            // Returns the very list the builder created, already extended in place by the national
            // step; no copy is made here. Populate receives it directly as calendarios or
            // calendarios1.
            return calendarios;
        }
        
        #region Calendarios por año

        /// <summary>
        /// Builds the 2015 regional calendars, one per region code, each holding only Comunitaria
        /// festivos. The national ones are added later by PopulateFestivosEstatales2015. The dates
        /// are fixed values that belong to 2015. They are not computed from the year, so passing
        /// any other year returns an empty list instead of misplaced dates. Region codes must stay
        /// the same in every year's builder if callers match calendars across years by code.
        /// </summary>
        private static IList<Calendario> CreateCalendarios2015(int year, IList<TipoFestivo> tiposFestivo) {
            // This guard keeps the 2015 dates out of any other year.
            if(year != 2015)
                return new List<Calendario>();
            // Every entry is built with IsNational-style flag false and the Comunitaria type. These
            // entries are distinct from the national set that is appended afterwards. The national
            // step adds its own eight festivos of type Estatal to these same lists.
            IList<Calendario> calendarios = new List<Calendario> {
                CalendarioFactory.CreateCalendario("AN", year, "ANDALUCIA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(
                            DateTime.IsLeapYear(year)?new DateTime(year, 2, 29): new DateTime(year,2,28), "DIA DE ANDALUCIA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("AR", year, "ARAGON",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 23), "FIESTA DE ARAGON",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("AS", year, "ASTURIAS",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 26), "MARTES DE CAMPO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 8), "DIA DE ASTURIAS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 21), "SAN MATEO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("BA", year, "BALEARES",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 1, 20), "SAN SEBASTIÁN",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "SEGUNDA FIESTA DE NAVIDAD",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("CA", year, "CATALUÑA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 24), "SAN JUAN",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 11), "FIESTA NACIONAL DE CATALUÑA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "SAN ESTEBAN",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("CC", year, "CANARIAS",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 30), "DÍA DE CANARIAS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("CE", year, "CEUTA",
                    new List<Festivo>
                    {
                       CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 13), "SAN ANTONIO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 8, 5), "NUESTRA SEÑORA DE ÁFRICA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 25), "FESTIVIDAD DE LA PASCUA DEL SACRIFICIO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("CL", year, "CASTILLA Y LEON",
                    new List<Festivo>
                    {
                       CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 23), "FIESTA COMUNIDAD AUTÓNOMA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("CM", year, "CASTILLA LA MANCHA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA EN SUSTITUCIÓN DE LA FIESTA NACIONAL DE ESPAÑA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 4), "CORPUS CHRISTI EN SUISTITUCIÓN DE SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("CN", year, "CANTABRIA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 25), "LA VIRGEN DEL MAR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APÓSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 15), "BIEN APARECIDA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("CV", year, "COMUNIDAD VALENCIANA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 10, 9), "DÍA DE LA COMUNIDAD VALENCIANA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("EU", year, "PAIS VASCO",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA DE RESURRECCIÓN",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APÓSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("EX", year, "EXTREMADURA",
                    new List<Festivo>
                    {
                       CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 8), "DIA DE EXTREMADURA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("GA", year, "GALICIA",
                    new List<Festivo>
                    {
                       CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 20), "DIA SIGUIENTE A SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "DÍA NACIONAL DE GALICIA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 2), "DÍA SIGUIENTE A TODOS LOS SANTOS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("LR", year, "LA RIOJA",
                    new List<Festivo>
                    {
                       CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 9), "DIA DE LA RIOJA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 11), "SAN BERNABÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 21), "SAN MATEO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("M", year, "COMUNIDAD DE MADRID",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "FIESTA DE LA COMUNIDAD DE MADRID",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 15), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 4), "FIESTA DEL CORPUS CHRISTI",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 9), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("ML", year, "MELILLA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 8), "DIA DE NUESTRA SEÑORA VIRGEN DE LA VICTORIA (EXCELSA PATRONA DE LA CIUDAD)",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 17), "DÍA DE MELILLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 25), "FIESTA SACRIFICIO (AID EL KEBIR)",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("MU", year, "MURCIA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 7), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 9), "DIA DE LA REGIÓN DE MURCIA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 15), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 7), "DÍA SIGUIENTE AL DÍA DE LA CONSTITUCIÓN ESPAÑOLA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("NA", year, "NAVARRA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSÉ",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 2), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 6), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APÓSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 29), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 3), "SAN FRANCISCO JAVIER",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    })
            };

            // The returned calendars own the festivo lists created above. The national step later
            // appends to those lists in place, casting them to List<Festivo>.
            return calendarios;
        }

        /// <summary>
        /// Appends the eight 2015 national holidays to every calendar whose Anyo is 2015. Calendars
        /// of any other year are left unchanged. The cast to List&lt;Festivo&gt; needs Festivos to
        /// be a List&lt;Festivo&gt; at run time. If the factory stored any other collection type,
        /// the cast throws InvalidCastException. The dates are built from calendario.Anyo but are
        /// the fixed 2015 days. For example, Viernes Santo falls on 3 April, the day after the
        /// regional Jueves Santo of 2 April. Each calendar gets its own new festivo instances, so
        /// no Festivo object is shared between two calendars.
        /// </summary>
        private static void PopulateFestivosEstatales2015(IList<Calendario> calendarios, IList<TipoFestivo> tiposFestivo) {
            // Walks the calendars list, not the festivo lists, so appending to calendario.Festivos
            // inside the loop does not disturb the enumeration. Each pass builds a new inner list
            // of eight festivos, copies its elements into Festivos with AddRange, and then drops
            // the inner list. The national entries land after the regional ones, and lists are not
            // sorted by date. Galicia 2015, for example, keeps 2 April before 20 March, and both
            // come before the national 1 January. Single on the types runs eight times per
            // matching calendar, 152 times for the 19 calendars of 2015.
            foreach(Calendario calendario in calendarios) {
                // This year check lets the method run over a mixed or empty list without putting
                // 2015 dates into calendars of another year.
                if(calendario.Anyo == 2015) {
                    ((List<Festivo>)calendario.Festivos).AddRange(new List<Festivo> {
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 1, 1), "AÑO NUEVO", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 1, 6), "EPIFANIA DEL SEÑOR", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 4, 3), "VIERNES SANTO", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 5, 1), "FIESTA DEL TRABAJO", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 8, 15), "ASUNCION VIRGEN", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 10, 12), "FIESTA NACIONAL", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 12, 8), "INMACULADA CONCEP.", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 12, 25), "NATIVIDAD DEL SEÑOR", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false)
                    });
                }
            }
        }

        /// <summary>
        /// Builds the 2016 regional calendars with the same region codes as 2015 and the Comunitaria
        /// type for every entry. The national ones are added by PopulateFestivosEstatales2016. The
        /// 2016 Andalucía entry uses 29 February directly with no leap-year check. That date is
        /// valid only because 2016 is a leap year, so new DateTime(year, 2, 29) would throw
        /// ArgumentOutOfRangeException for a non-leap year. The guard below keeps any other year
        /// from reaching it. The 2015 builder instead chooses between 28 and 29 February with
        /// DateTime.IsLeapYear, and for 2015 always gets the 28th.
        /// </summary>
        private static IList<Calendario> CreateCalendarios2016(int year, IList<TipoFestivo> tiposFestivo) {
            // Returning early for other years is what makes the default branch in
            // PopulateCalendariosEspanya produce no calendars, and it also protects the 29
            // February date above.
            if(year != 2016)
                return new List<Calendario>();
            // In several regions, 26 December and 2 May appear here as regional days, named as the
            // Monday after Christmas and after Labour Day. The 2016 national list that follows has
            // no 25 December and no 1 May entry.
            IList<Calendario> calendarios = new List<Calendario> {
                CalendarioFactory.CreateCalendario("AN", year, "ANDALUCIA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(
                            new DateTime(year,2,29), "DIA DE ANDALUCIA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "LUNES SIGUIENTE A LA FIESTA DEL TRABAJO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("AR", year, "ARAGON",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 23), "FIESTA DE ARAGON",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "LUNES SIGUIENTE A LA FIESTA DEL TRABAJO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("AS", year, "ASTURIAS",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "LUNES SIGUIENTE A LA FIESTA DEL TRABAJO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 17), "MARTES DE CAMPO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 8), "DIA DE ASTURIAS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 21), "SAN MATEO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("BA", year, "BALEARES",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 1), "DIA DE LAS ISLAS BALEARES",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 28), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("CA", year, "CATALUÑA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 28), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 16), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 24), "SAN JUAN",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("CC", year, "CANARIAS",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "LUNES SIGUIENTE A LA FIESTA DEL TRABAJO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 30), "DÍA DE CANARIAS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("CE", year, "CEUTA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 2), "DIA DE LA CIUDAD AUTÓNOMA DE CEUTA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 12), "FIESTA PASCUA SACRIFICIO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("CL", year, "CASTILLA Y LEON",
                        new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "LUNES SIGUIENTE A LA FIESTA DEL TRABAJO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 4, 23), "FIESTA COMUNIDAD AUTÓNOMA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("CM", year, "CASTILLA LA MANCHA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 26), "CORPUS CHRISTI",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 31), "DÍA DE LA REGIÓN DE CASTILLA LA MANCHA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("CN", year, "CANTABRIA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APÓSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 28), "DÍAS INSTITUCIONES CANTABRIA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 8, 30), "SANTOS MÁRTIRES, EMETERIO Y CELEDONIO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 15), "BIEN APARECIDA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("CV", year, "COMUNIDAD VALENCIANA",
                   new List<Festivo>
                   {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSE",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 28), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                   }),
                CalendarioFactory.CreateCalendario("EU", year, "PAIS VASCO",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 28), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APOSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 10, 7), "80 ANIVERSARIO PRIMER GOBIERNO VASCO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("EX", year, "EXTREMADURA",
                     new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "LUNES SIGUIENTE A LA FIESTA DEL TRABAJO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 8), "DIA DE EXTREMADURA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("GA", year, "GALICIA",
                     new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 17), "DIA DE LAS LETRAS GALLEGAS",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 24), "SAN JUAN",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "DIA NACIONAL DE GALICIA. SANTIAGO APÓSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("LR", year, "LA RIOJA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 28), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 9), "DIA DE LA RIOJA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 11), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APÓSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 21), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("M", year, "COMUNIDAD DE MADRID",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 2), "LUNES SIGUIENTE A LA FIESTA DEL TRABAJO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 5, 16), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APÓSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 9), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("ML", year, "MELILLA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSE",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 12), "FIESTA SACRIFICIO (AID EL KEBIR)",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),

                    }),
                CalendarioFactory.CreateCalendario("MU", year, "MURCIA",
                    new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 19), "SAN JOSE",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 29), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 6, 9), "DIA DE LA REGIÓN DE MURCIA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 9, 13), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                    }),
                CalendarioFactory.CreateCalendario("NA", year, "NAVARRA",
                     new List<Festivo>
                    {
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 24), "JUEVES SANTO",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 3, 28), "LUNES DE PASCUA",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                         CalendarioFactory.CreateFestivo(new DateTime(year, 7, 25), "SANTIAGO APOSTOL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 11, 29), "FIESTA LOCAL",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 3), "SAN FRANCISCO JAVIER",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false),
                        CalendarioFactory.CreateFestivo(new DateTime(year, 12, 26), "LUNES SIGUIENTE A LA NATIVIDAD DEL SEÑOR",
                            tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Comunitaria), false)

                    })
            };
            // Like the 2015 builder, the returned lists are extended in place by the national
            // step, which relies on them being List<Festivo>.
            return calendarios;
        }

        /// <summary>
        /// Appends the eight 2016 national holidays to every calendar whose Anyo is 2016, under the
        /// same List&lt;Festivo&gt; cast rule as the 2015 version. This set differs from 2015: it
        /// includes 1 November and 6 December and has no 1 May or 25 December. Viernes Santo is 25
        /// March, the day after the regional Jueves Santo of 24 March.
        /// </summary>
        private static void PopulateFestivosEstatales2016(IList<Calendario> calendarios, IList<TipoFestivo> tiposFestivo) {
            // Works like the 2015 loop: one new inner list of eight per 2016 calendar, appended
            // after that calendar's regional entries. Ceuta 2016, for example, ends with 4
            // regional plus 8 national festivos, 12 in all. Order within Festivos is insertion
            // order, not date order; Castilla y León 2016 holds 2 May before 23 April among its
            // regional entries. Calendars of any other year pass through the loop without being
            // read or changed beyond the Anyo check.
            foreach(Calendario calendario in calendarios) {
                // Calendars of any other year are skipped, so the method is harmless on an empty
                // list or on 2015 calendars.
                if(calendario.Anyo == 2016) {
                    ((List<Festivo>)calendario.Festivos).AddRange(new List<Festivo> {
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 1, 1), "AÑO NUEVO", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 1, 6), "EPIFANIA DEL SEÑOR", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 3, 25), "VIERNES SANTO", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 8, 15), "ASUNCION VIRGEN", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 10, 12), "FIESTA NACIONAL", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 11, 1), "TODOS LOS SANTOS", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 12, 6), "CONSTITUCION", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false),
                        CalendarioFactory.CreateFestivo(new DateTime(calendario.Anyo, 12, 8), "INMACULADA CONCEP.", tiposFestivo.Single(x => x.Value == TipoFestivoEnum.Estatal), false)
                    });
                }
            }
        }

        #endregion
    }
}
