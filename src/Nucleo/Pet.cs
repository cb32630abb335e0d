using System;
using System.Data;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.AI
{
    /// <summary>
    /// La parte de rol de una mascota: su vida, su nivel de ataque (desde 1) y a quién ataca
    /// cuando sale a pasear.
    /// </summary>
    public partial class Pet
    {
        public int VidaActual;
        public int VidaMaxima;
        public int AtaqueNivel = 1;
        public bool Paseo;
        public bool Atacando;
        public GameClient Objetivo;

        partial void OnLoad(DataRow Fila)
        {
            VidaActual = Convert.ToInt32(Fila["vida_actual"]);
            VidaMaxima = Convert.ToInt32(Fila["vida_maxima"]);
        }

        partial void OnSave(IQueryAdapter dbClient)
        {
            dbClient.SetQuery("UPDATE bots_petdata SET vida_actual = @vida_actual, vida_maxima = @vida_maxima WHERE id = @id");
            dbClient.AddParameter("vida_actual", VidaActual);
            dbClient.AddParameter("vida_maxima", VidaMaxima);
            dbClient.AddParameter("id", PetId);
            dbClient.RunQuery();
        }
    }
}
