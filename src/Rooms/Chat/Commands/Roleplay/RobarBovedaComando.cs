/*
 * Toggles a vault robbery for the caller in the vault room (Juego.SalaBoveda). Starting one lists
 * any other players already robbing and sets RobandoBoveda with BovedaTiempo 10. It also starts
 * the boveda timer in AdmTiempos, announces the robbery in chat, alerts the police by radio and
 * sets a 400-step cooldown. Calling the command again while robbing stops the robbery without
 * touching the cooldown.
 */
#region

using System;
using Plus.Core;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class RobarBovedaComando : IChatCommand
    {
        public string PermissionRequired => "comando_crimen_robar_boveda";

        public string Parameters => "";

        public string Description => "Comenzar a robar la boveda.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("boveda"))
                Session.GetRoleplay().MultiplesColisiones.Add("boveda", 0);

            // The cooldown is ignored while a robbery is in progress, so a robber can still stop
            // it while the cooldown runs.
            if (Session.GetRoleplay().MultiplesColisiones["boveda"] > 0 && !Session.GetRoleplay().RobandoBoveda)
            {
                Session.SendWhisper(
                    $"Relajate! [{Session.GetRoleplay().MultiplesColisiones["boveda"]}/400]");
                return;
            }

            if (Session.GetRoleplay().Trabajando)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.");
                return;
            }

            if (Room.Id !=
                Juego.SalaBoveda)
            {
                Session.SendWhisper("No te encuentras en la boveda.");
                return;
            }

            if (Session.GetRoleplay().RobandoBoveda)
            {
                Session.GetRoleplay().RobandoBoveda = false;
                Session.GetRoleplay().BovedaTiempo = 0;
            }
            else
            {
                try
                {
                    // The shared client collection is locked while it is enumerated; any exception
                    // from the loop is logged and the robbery still starts.
                    lock (PlusEnvironment.GetGame().GetClientManager().GetClients)
                    {
                        foreach (var clienttmp in PlusEnvironment.GetGame().GetClientManager().GetClients)
                        {
                            if (clienttmp == null || clienttmp == Session || !clienttmp.GetRoleplay().RobandoBoveda)
                                continue;
                            Session.SendWhisper($"{clienttmp.GetHabbo().Username} se unio al robo de boveda.");
                        }
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.LogRoleplayException(e);
                }


                // Example: with two others already robbing, the caller gets two join whispers
                // before their own robbery starts with BovedaTiempo 10.
                Session.GetRoleplay().RobandoBoveda = true;
                Session.GetRoleplay().BovedaTiempo = 10;
                Session.GetRoleplay().AdmTiempos.CrearTiempo("boveda", 1000, false);
                Juego.Chat(Session,
                    Session.GetHabbo().Username + " comenzo a robar la boveda", 1);
                // The police radio message includes the room name and id.
                PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true,
                    "Tenemos un reporte de robo en la boveda " + Room.Name + " (ID: " + Room.RoomId + ")");
                Session.GetRoleplay().MultiplesColisiones["boveda"] = 400;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
