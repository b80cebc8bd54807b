/*
 * Holds a postal address split into street parts, together with phones, email, web, notes and a
 * date. Most setters compare the incoming value with the stored one and return on a match;
 * otherwise they store it and call NotifyOfPropertyChange with the property's own name.
 * PoblacionNombre is computed on each read from the base class's Provincia and PoblacionId, not
 * from the separate Poblacion property. ToString and ComponerDireccion build display text from the
 * stored parts. A Provincia must come with its Poblaciones loaded before PoblacionNombre is read.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    /// <summary>
    /// Address with contact details. Unlike the other DTOs, most setters raise change notification
    /// so bound views refresh.
    /// </summary>
    [MapFrom(typeof(Domicilio))]
    public class DomicilioDto : BaseLocatedDto
    {
        #region Propiedades
        string codigo;
        public string Codigo
        {
            get
            {
                return this.codigo;
            }
            set
            {
                // Equal values return early so that an unchanged assignment raises no
                // PropertyChanged event and no needless rebinding.
                if (value == this.codigo)
                    return;

                // The field must be written before notifying, so listeners that read Codigo in
                // their handler see the new value.
                this.codigo = value; 

                this.NotifyOfPropertyChange("Codigo");
            }
        }

        /// <summary>
        /// A lookup-typed part of the address, like TipoDireccion, TipoVia, CalificacionNumero and
        /// TipoNumero below; each follows the same compare-then-notify pattern.
        /// </summary>
        TipoDomicilioDto domicilioSocial;
        public TipoDomicilioDto DomicilioSocial
        {
            get { return domicilioSocial; }
            set
            {
                // object.Equals handles nulls on either side; for these DTO types equality follows
                // whatever Equals they define, otherwise reference identity.
                if (object.Equals(value, domicilioSocial))
                    return;
                domicilioSocial = value;
                this.NotifyOfPropertyChange("DomicilioSocial");
            }
        }

        TipoDireccionDto tipoDireccion;
        public TipoDireccionDto TipoDireccion
        {
            get { return tipoDireccion; }
            set 
            {
                if (object.Equals(value, tipoDireccion))
                    return;
                tipoDireccion = value;
                this.NotifyOfPropertyChange("TipoDireccion");
            }
        }


       /// <summary>
       /// TipoVia feeds both display methods: ToString uses its Descripcion, and ComponerDireccion
       /// uses its Codigo.
       /// </summary>
       TipoViaDto tipoVia;
       public TipoViaDto TipoVia
       {
           get { return tipoVia; }
           set
           {
               if (object.Equals(value, tipoVia))
                   return;
               tipoVia = value;
               this.NotifyOfPropertyChange("TipoVia");
           }
       }
       
       CalificacionNumeroDto calificacionNumero;
       public CalificacionNumeroDto CalificacionNumero
       {
           get { return calificacionNumero; }
           set 
           {
               if (object.Equals(value, calificacionNumero))
                   return;
               calificacionNumero = value;
               this.NotifyOfPropertyChange("CalificacionNumero");
           }
       }

       TipoNumeroDto tipoNumero;
       public TipoNumeroDto TipoNumero
       {
           get { return tipoNumero; }
           set
           {
               if (object.Equals(value, tipoNumero))
                   return;
               tipoNumero = value;
               this.NotifyOfPropertyChange("TipoNumero");
           }        
       }

       /// <summary>
       /// string == compares text by ordinal value, so case changes notify; null and "" also count
       /// as different, so replacing null with "" raises Bloque.
       /// </summary>
       string bloque;
       public string Bloque
       {
           get { return bloque; }
           set
           {
               if (value == bloque)
                   return;
               bloque = value;
               this.NotifyOfPropertyChange("Bloque");
           }        
       }

        string portal;
        public string Portal
        {
            get { return portal; }
            set
            {
                if (value == portal)
                    return;
                portal = value;
                this.NotifyOfPropertyChange("Portal");
            }
        }

        /// <summary>
        /// This setter has no equality guard, so every assignment raises NombreVia, even the same
        /// value.
        /// </summary>
        string nombreVia;
        /// <summary>
        /// NombreVia is printed as-is by both display methods; ComponerDireccion does not swap null
        /// for empty explicitly, but string.Format still renders null as empty text.
        /// </summary>
        public string NombreVia
        {
            get
            {
                return nombreVia;
            }
            set
            {
                nombreVia = value;
                this.NotifyOfPropertyChange("NombreVia");
            }
        }
        /// <summary>
        /// Numero is free text, so values like "5B" or "s/n" are accepted without any parsing.
        /// </summary>
        string numero;
        public string Numero
        {
            get
            {
                return numero;
            }
            set
            {
                if (value == numero)
                    return;

                numero = value;
                this.NotifyOfPropertyChange("Numero");
            }
        }
        string escalera;
        public string Escalera
        {
            get
            {
                return escalera;
            }
            set
            {
                if (value == escalera)
                    return;

                escalera = value;
                this.NotifyOfPropertyChange("Escalera");
            }
        }
        string piso;
        public string Piso
        {
            get
            {
                return piso;
            }
            set
            {
                if (value == piso)
                    return;

                piso = value;
                this.NotifyOfPropertyChange("Piso");
            }
        }
        string puerta;
        public string Puerta
        {
            get
            {
                return puerta;
            }
            set
            {
                if (value == puerta)
                    return;

                puerta = value;
                this.NotifyOfPropertyChange("Puerta");
            }
        }
        /// <summary>
        /// Setting Poblacion raises only Poblacion; it neither changes PoblacionId nor raises
        /// PoblacionNombre.
        /// </summary>
        PoblacionDto poblacion;
        public PoblacionDto Poblacion
        {
            get { return poblacion; }
            set 
            {
                // Compares references with ==, unlike the object.Equals checks used for the other
                // reference-typed properties.
                if (value == poblacion)
                   return;
                poblacion = value;
                this.NotifyOfPropertyChange("Poblacion");
            }
        }

        string poblacionNombre;
        /// <summary>
        /// The getter never returns the stored poblacionNombre; the value is always looked up
        /// again, and the setter only stores it and notifies.
        /// </summary>
        [ExplicitExpansion]
        public string PoblacionNombre
        {
            // For example, with PoblacionId 7 and a Provincia whose Poblaciones holds Id 7 named
            // "Alcalá", this returns "Alcalá". The first match wins if ids repeat.
            get
            {
                // Looks up the town by PoblacionId among Provincia.Poblaciones; a null Provincia
                // or no match gives an empty string. A null Poblaciones collection would throw
                // here.
                PoblacionDto poblacionEncontrada = this.Provincia == null ? null :
                                                   this.Provincia.Poblaciones.Where(
                                                    c => c.Id == PoblacionId).FirstOrDefault();

                // A found town whose Nombre is null yields null here, not an empty string.
                return poblacionEncontrada != null ? poblacionEncontrada.Nombre : string.Empty;
            }
            set
            {
                // Stored only so the setter has something to write; the notification lets a view
                // re-read the computed getter.
                poblacionNombre = value;

                this.NotifyOfPropertyChange("PoblacionNombre");
            }
        }

        int? paisId;
        public int? PaisId
        {
            get
            {
                return paisId;
            }
            set
            {
                // For int? the lifted == treats two nulls as equal and null versus a number as
                // different, so clearing an already empty PaisId raises nothing.
                if (value == paisId)
                    return;

                paisId = value;
                this.NotifyOfPropertyChange("PaisId");
            }
        }

        string telefono;

        /// <summary>
        /// Each phone field allows at most 13 characters on top of the phone format check; null
        /// passes StringLength.
        /// </summary>
        [PhoneValidator]
        [StringLength(13)]
        public string Telefono
        {
            get
            {
                return telefono;
            }
            set
            {
                if (value == telefono)
                    return;

                telefono = value;

                this.NotifyOfPropertyChange("Telefono");
            }
        }

        /// <summary>
        /// Same constraints as Telefono; the attribute order has no effect.
        /// </summary>
        string telefono2;      
        [StringLength(13)]
        [PhoneValidator]
        public string Telefono2
        {
            get
            {
                return telefono2;
            }
            set
            {
                if (value == telefono2)
                    return;

                telefono2 = value;

                this.NotifyOfPropertyChange("Telefono2");
            }
        }

        /// <summary>
        /// Mobile numbers pass the same phone check and 13-character limit as the landline fields.
        /// </summary>
        string movil;
        [PhoneValidator]
        [StringLength(13)]
        public string Movil
        {
            get
            {
                return movil;
            }
            set
            {
                if (value == movil)
                    return;

                movil = value;

                this.NotifyOfPropertyChange("Movil");
            }
        }

        string movil2;      
        [StringLength(13)]
        [PhoneValidator]
        public string Movil2
        {
            get
            {
                return movil2;
            }
            set
            {
                if (value == movil2)
                    return;

                movil2 = value;

                this.NotifyOfPropertyChange("Movil2");
            }
        }

        /// <summary>
        /// Unlike the phone fields, Fax has no phone format check or length limit.
        /// </summary>
        string fax;
        public string Fax
        {
            get
            {
                return fax;
            }
            set
            {
                if (value == fax)
                    return;

                fax = value;

                this.NotifyOfPropertyChange("Fax");
            }
        }

        string email;
        /// <summary>
        /// The email field goes through a multiple-address validator, so it can hold more than one
        /// address in a single string.
        /// </summary>
        [MultipleMailValidation]
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                if (value == email)
                    return;

                email = value;

                this.NotifyOfPropertyChange("Email");
            }
        }

        /// <summary>
        /// Web has no format or length check; any text is stored.
        /// </summary>
        string web;
        public string Web
        {
            get
            {
                return web;
            }
            set
            {
                if (value == web)
                    return;

                web = value;

                this.NotifyOfPropertyChange("Web");
            }
        }

        /// <summary>
        /// Notas has no length limit here, so any length check would have to happen when the entity
        /// is persisted.
        /// </summary>
        string notas;
        public string Notas
        {
            get
            {
                return notas;
            }
            set
            {
                if (value == notas)
                    return;

                notas = value;

                this.NotifyOfPropertyChange("Notas");
            }
        }

        DateTime? fecha;
        public DateTime? Fecha
        {
            get
            {
                return fecha;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so the same instant
                // tagged Local or Utc counts as unchanged and raises nothing.
                if (value == fecha)
                    return;

                fecha = value;

                this.NotifyOfPropertyChange("Fecha");
            }
        }
        #endregion

        /// <summary>
        /// Shows "TipoVia NombreVia", e.g. "Calle Mayor"; null parts become empty, so the result
        /// may start with a space or end with one.
        /// </summary>
        public override string ToString()
        {
            // For example, a TipoVia with Descripcion "Calle" and a NombreVia of "Mayor" gives
            // "Calle Mayor".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}", 
                this.TipoVia != null ? this.TipoVia.Descripcion : string.Empty, 
                this.NombreVia != null ? this.NombreVia : string.Empty);
        }

        /// <summary>
        /// The street line as Domicilio.ComponerDireccion writes it: "C Mayor, 5 Esc.B 2 Pta.A".
        /// </summary>
        public string ComponerDireccion()
        {
            // Empty parts still keep their separating spaces. For example, with TipoVia code "C",
            // NombreVia "Mayor", Numero "5" and no Escalera, Piso or Puerta, the result is "C
            // Mayor, 5   " with three trailing spaces. Piso gets no prefix, unlike "Esc." and
            // "Pta.".
            return string.Format(
            "{0} {1}, {2} {3} {4} {5}", TipoVia == null ? string.Empty : TipoVia.Codigo, NombreVia,
             Numero, string.IsNullOrEmpty(Escalera) ? string.Empty : "Esc." + Escalera, Piso,
            string.IsNullOrEmpty(Puerta) ? string.Empty : "Pta." + Puerta
            );
        }
    }
}
