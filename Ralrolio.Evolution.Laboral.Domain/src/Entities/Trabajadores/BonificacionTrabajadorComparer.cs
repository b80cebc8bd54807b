/*
 * Orders a worker's bonuses for sorting by the bonus's PorcentajeImporte code, its
 * AplicaContingenciasComunesExceptoIT flag, its CodigoTipo and finally how many
 * ConceptosABonificar it covers. A negative result places x first, so an ascending sort gives this
 * order: code "P" with the flag set, then "P" without it, then any other code. Entries lacking a
 * PorcentajeImporte go after those that have one. Within a group, type "R" precedes "B", and for
 * equal types the bonus with fewer concepts comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class BonificacionTrabajadorComparer : IComparer<BonificacionTrabajador>
    {
        /// <summary>
        /// Both arguments are dereferenced without checks, so neither may be null; if either has no
        /// Bonificacion the pair counts as equal.
        /// </summary>
        public int Compare(BonificacionTrabajador x, BonificacionTrabajador y)
        {
            if (x.Bonificacion != null && y.Bonificacion != null)
            {
                if (x.Bonificacion.PorcentajeImporte != null &&
                    y.Bonificacion.PorcentajeImporte != null)
                {
                    // Example: x is "P" with the flag and y is "P" without it, so the second
                    // clause holds and x goes first; the first clause covers y having any code
                    // other than "P".
                    if (x.Bonificacion.PorcentajeImporte.Codigo == "P" &&
                        x.Bonificacion.AplicaContingenciasComunesExceptoIT &&
                        y.Bonificacion.PorcentajeImporte.Codigo != "P" ||
                        (x.Bonificacion.PorcentajeImporte.Codigo == "P" &&
                         x.Bonificacion.AplicaContingenciasComunesExceptoIT &&
                         y.Bonificacion.PorcentajeImporte.Codigo == "P" &&
                         !y.Bonificacion.AplicaContingenciasComunesExceptoIT)
                    )
                    {
                        return -1;
                    }
                    else if (y.Bonificacion.PorcentajeImporte.Codigo == "P" &&
                             y.Bonificacion.AplicaContingenciasComunesExceptoIT &&
                             x.Bonificacion.PorcentajeImporte.Codigo != "P" ||
                             (y.Bonificacion.PorcentajeImporte.Codigo == "P" &&
                              y.Bonificacion.AplicaContingenciasComunesExceptoIT &&
                              x.Bonificacion.PorcentajeImporte.Codigo == "P" &&
                              !x.Bonificacion.AplicaContingenciasComunesExceptoIT)
                    )
                    {
                        return 1;
                    }
                    else if (x.Bonificacion.PorcentajeImporte.Codigo == "P" && y.Bonificacion.PorcentajeImporte.Codigo != "P")
                    {
                        return -1;
                    }
                    else if (y.Bonificacion.PorcentajeImporte.Codigo == "P" && x.Bonificacion.PorcentajeImporte.Codigo != "P")
                    {
                        return 1;
                    }
                    else if (x.Bonificacion.PorcentajeImporte.Codigo == "P" && y.Bonificacion.PorcentajeImporte.Codigo == "P")
                    {
                        // Only the "R"/"B" pair is ordered; two different types outside that pair
                        // reach the final else and compare as equal.
                        if (x.Bonificacion.CodigoTipo == "R" && y.Bonificacion.CodigoTipo == "B")
                        {
                            return -1;
                        }
                        else if (y.Bonificacion.CodigoTipo == "R" && x.Bonificacion.CodigoTipo == "B")
                        {
                            return 1;
                        }
                        else if (x.Bonificacion.CodigoTipo == y.Bonificacion.CodigoTipo)
                        {
                            // Equal types fall back to the number of ConceptosABonificar; for
                            // example, 2 concepts against 3 gives -1.
                            int cntx = x.Bonificacion.ConceptosABonificar.Count();
                            int cnty = y.Bonificacion.ConceptosABonificar.Count();

                            if (cntx < cnty)
                            {
                                return -1;
                            }
                            else if (cnty < cntx)
                            {
                                return 1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else if (x.Bonificacion.PorcentajeImporte.Codigo != "P" && y.Bonificacion.PorcentajeImporte.Codigo != "P")
                    {
                        if (x.Bonificacion.CodigoTipo == "R" && y.Bonificacion.CodigoTipo == "B")
                        {
                            return -1;
                        }
                        else if (y.Bonificacion.CodigoTipo == "R" && x.Bonificacion.CodigoTipo == "B")
                        {
                            return 1;
                        }
                        else if (y.Bonificacion.CodigoTipo == x.Bonificacion.CodigoTipo)
                        {
                            int cntx = x.Bonificacion.ConceptosABonificar.Count();
                            int cnty = y.Bonificacion.ConceptosABonificar.Count();

                            if (cntx < cnty)
                            {
                                return -1;
                            }
                            else if (cnty < cntx)
                            {
                                return 1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    // At least one PorcentajeImporte is null here; the bonus that has one sorts
                    // first, and two nulls are equal.
                    if (x.Bonificacion.PorcentajeImporte != null &&
                           y.Bonificacion.PorcentajeImporte == null)
                    {
                        return -1;
                    }
                    else if (x.Bonificacion.PorcentajeImporte == null &&
                           y.Bonificacion.PorcentajeImporte != null)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            return 0;
        }
    }
}
