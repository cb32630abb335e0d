/*
 * Lets a working veterinarian, or anyone with the "comandos_empresas" right, restore another
 * player's pet to full health. Execute checks the role, the veterinarian room, the arguments, that
 * the owner is online in the same room, and a 5-unit cooldown. It finds the pet id in the bots
 * table by name and owner, then takes the live pet object from the owner's inventory. The pet's
 * current life is set to its maximum and the healer earns 30 achievement points.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using System;
using System.Data;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MascotaRevivirComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_veterinario_revivir"; }
        }

        public string Parameters
        {
            get { return "%usuario%  %mascota%"; }
        }

        public string Description
        {
            get { return "Revivir mascota."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            GameClient user = null;
            Rooms.AI.Pet Mascota = null;

            // Players with neither the right nor a company stop here with no message.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
                return;

            // && binds tighter than ||, so this reads: has the right, or (holds the veterinarian
            // job permission and is currently working). Anyone else falls through and nothing
            // happens.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || HabboHotel.Roleplay.Juego.EmpleoPermiso(Session, "veterinario") && Session.GetRoleplay().Trabajando)
            {
                if (Session.GetHabbo().CurrentRoomId != HabboHotel.Roleplay.Juego.SalaVeterinario)
                {
                    Session.SendWhisper("No te encuentras en el veterinario.", 1);
                    return;
                }

                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :revivirmascota %usuario% %mascota%", 1);
                    return;
                }

                user = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
                if (user == null)
                {
                    Session.SendWhisper("No se encontro el usuario.", 1);
                    return;
                }
                if (user.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId)
                {
                    Session.SendWhisper("No se encontro el usuario.", 1);
                    return;
                }

                // The cooldown is tested only after the room, argument and owner checks pass; a
                // counter above zero stops the heal.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("curar_mascota"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("curar_mascota", 0);
                }
                if (Session.GetRoleplay().MultiplesColisiones["curar_mascota"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["curar_mascota"] + "/5]", 1);
                    return;
                }

                DataRow Fila = null;
                using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    // The query matches exact name, owner id and ai_type 'pet', and only one
                    // returned row is used.
                    dbClient.SetQuery("SELECT id FROM bots WHERE name = @nombre AND user_id = @usuarioid AND ai_type='pet'");
                    dbClient.AddParameter("usuarioid", Convert.ToInt32(user.GetHabbo().Id));
                    dbClient.AddParameter("nombre", Params[2]);
                    Fila = dbClient.GetRow();
                    // Returning here still disposes the query reactor, because it is inside the
                    // using block.
                    if (Fila == null)
                    {
                        HabboHotel.Roleplay.Juego.Chat(Session, $"*intento curar una mascota de {user.GetHabbo().Username} pero no fue encontrada*", 3);
                        return;
                    }
                }

                // The database only supplies the id; the pet must also be in the owner's loaded
                // inventory, or nothing is healed.
                if (!user.GetHabbo().GetInventoryComponent().TryGetPet(Convert.ToInt32(Fila["id"]), out Mascota))
                {
                    Session.SendWhisper("No se encontro la mascota.", 1);
                    return;
                }

                // A pet already at full life is still healed, earns the points and starts the
                // cooldown.
                Mascota.VidaActual = Mascota.VidaMaxima;
                HabboHotel.Roleplay.Juego.Chat(Session, $"*curo a {Mascota.Name} mascota de {user.GetHabbo().Username}*", 6);
                Session.GetHabbo().GetStats().AchievementPoints += 30;
                Session.GetRoleplay().MultiplesColisiones["curar_mascota"] = 5;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
