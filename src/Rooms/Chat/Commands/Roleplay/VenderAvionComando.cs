/*
 * Offers an airplane at the airport to another player in the same room. It follows the same guard
 * chain as the car command: right or airport shift, airport room, argument count, "vender_avion"
 * cooldown, target, plane record, shared room, no equipped plane, and not self. A passing offer is
 * written onto the target's roleplay state and announced. The seller gets 5 points, achievement
 * progress and a cooldown counter of 15.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VenderAvionComando : IChatCommand
    {
        public string PermissionRequired => "comando_ventas_vender_avion";
        public string Parameters => "%usuario% %avion%";

        public string Description => "Vender avioj a un usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // These are declared up front but filled in only inside the permission branch. A
            // caller without access leaves through the end of the method with no reply.
            GameClient Target = null;
            Plus.HabboHotel.Roleplay.Aviones.EstructuraAvion info_avion = null;

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Session.GetRoleplay().Empresa != null && (Juego.EmpleoPermiso(Session, "aeropuerto") && Session.GetRoleplay().Trabajando)))
            {
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaAeropuerto)
                { Session.SendWhisper("No te encuentras en el aeropierto."); return; }
                if (Params.Length != 3)
                { Session.SendWhisper("Uso del comando - :venderavion %usuario% %avion%"); return; }

                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("vender_avion"))
                    Session.GetRoleplay().MultiplesColisiones.Add("vender_avion", 0);
                if (Session.GetRoleplay().MultiplesColisiones["vender_avion"] > 0)
                { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["vender_avion"] + "/10]"); return; }

                // No empty-string check comes before these lookups. The exact-length test only
                // guarantees that indexes 1 and 2 exist.
                Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
                if (Target == null)
                { Session.SendWhisper("No se encontro el usuario."); return; }

                info_avion = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Params[2]);
                if (info_avion == null)
                { Session.SendWhisper("No se encontro el avion."); return; }

                if (Session.GetHabbo().CurrentRoomId != Target.GetHabbo().CurrentRoomId)
                { Session.SendWhisper("El usuario no se encuentra en la sala."); return; }

                // Any non-null AvionEquipado refuses the sale, whichever plane it is.
                if (Target.GetRoleplay().AvionEquipado != null)
                { Session.SendWhisper($"{Target.GetHabbo().Username} debe estar debajo de su avion actual para comprar uno nuevo."); return; }

                if (Session.GetHabbo().Username == Target.GetHabbo().Username)
                { Session.SendWhisper("No puedes venderte algo a ti mismo."); return; }
                
                // From here on nothing can refuse the sale, and the steps run in the same order as
                // in the car command.
                HabboStats stats = Session.GetHabbo().GetStats();
                stats.AchievementPoints += 5;
                Target.GetRoleplay().OfertaAvion = info_avion;
                Target.GetRoleplay().UltimaOferta = TipoOferta.Aviones;
                Juego.Chat(Session, $"*le esta vendiendo a {Target.GetHabbo().Username} el avion {info_avion.Avion} por ${info_avion.Costo}*", 6);
                Target.SendWhisper($"Recibiste una oferta de {info_avion.Avion} por ${info_avion.Costo}, usa :aceptar para comprar este avion o ignora este mensaje.");
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Ventas", 1);
                Session.GetRoleplay().MultiplesColisiones["vender_avion"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
