/*
 * Holds one record made of an id, three text fields and a string array, and reports whether a
 * given string appears in that array.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Plus.Database.Interfaces;
using log4net;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.Extras
{
    public class EstructuraCaja
    {
        public int Id;
        public string Premio;
        public string Tipo;
        public string Valor;
        public string[] Caja;

        public EstructuraCaja(int rolId, string rolPremio, string rolTipo, string rolValor, string[] rolCaja)
        {
            Id = rolId;
            Premio = rolPremio;
            Tipo = rolTipo;
            Valor = rolValor;
            Caja = rolCaja;
        }

        /// <summary>
        /// Only the argument is lowercased, not the array entries. With Caja {"abc"}, "ABC" returns
        /// true; with {"Abc"}, no input can match. The parameter shadows the field, hence
        /// this.Caja, and a null argument throws.
        /// </summary>
        public bool ObtenerCaja(string Caja)
        {
            if (this.Caja.ToList().Contains(Caja.ToLower()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
