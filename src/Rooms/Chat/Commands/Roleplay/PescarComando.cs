/*
 * Starts fishing. A chain of location, state and equipment checks must pass first, then a 30
 * cooldown and a fishing-rod check. The avatar is then seated if needed, and the 'pesca' timer and
 * an effect are started. Rejections that happen before the cooldown is read neither create it nor
 * change it.
 */
using System;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class PescarComando : IChatCommand
    {
        public string PermissionRequired { get { return "comando_empresas_pescar"; } }
        public string Parameters { get { return ""; } }

        public string Description { get { return "Comenzar a pescar."; } }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // The room counts as a lake only when its description contains 'lago'.
            if (!Room.Description.Contains("lago"))
            {
                Session.SendWhisper("Necesitas estar en el lago.");
                return;
            }
            else if (!(!Session.GetHabbo().GetRoomUser().Frozen && (!Session.GetRoleplay().Muerto && !Session.GetRoleplay().Arrestado)) || Session.GetRoleplay().Lago)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }
            else if (!Session.GetRoleplay().DistanciaItem(Session.GetHabbo().CurrentRoom, 3530, 1))
            {
                Session.SendWhisper("Debes estar cerca del agua.");
                return;
            }
            else if (Session.GetRoleplay().AutoEquipado != null)
            {
                Session.SendWhisper("No puedes pescar conduciendo.");
                return;
            }
            else if (Session.GetRoleplay().ArmaEquipada == null)
            {
                Session.SendWhisper("Necesitas tener equipada una caña de pescar."); return;
            }
            else if (Session.GetRoleplay().AvionEquipado != null)
            {
                Session.SendWhisper("No puedes pescar volando."); return;
            }
            else
            {
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("pescar"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("pescar", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["pescar"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["pescar"] + "/30]", 1);
                }
                else if (Session.GetRoleplay().ArmaEquipada.Arma != "cana" && Session.GetRoleplay().ArmaEquipada.Arma != "supercana")
                {
                    Session.SendWhisper("No puedes pescar con un arma equipada.");
                }
                else
                {
                    // Lying, riding or walking avatars cannot be seated for fishing.
                    if (Session.GetRoomUser().Statusses.ContainsKey("lie")
                   || Session.GetRoomUser().isLying
                   || Session.GetRoomUser().RidingHorse
                   || Session.GetRoomUser().IsWalking)
                    {
                        Session.SendWhisper("No puedes pescar en estos momentos."); return;
                    }
                    else
                    {
                        // A player who is already sitting keeps that posture; otherwise the avatar
                        // is made to sit.
                        if (!Session.GetRoomUser().Statusses.ContainsKey("sit"))
                        {
                            // Seating happens only with an even RotBody. An odd one is first
                            // decremented, so 3 becomes 2, and then the same sit status is
                            // applied.
                            if (Session.GetRoomUser().RotBody % 2 == 0)
                            {
                                if (Session.GetRoomUser() == null)
                                    return;
                                try
                                {
                                    Session.GetRoomUser().Statusses.Add("sit", "1.0");
                                    // The height is lowered by 0.35 together with the sit status,
                                    // and UpdateNeeded flags the user for the next room update.
                                    Session.GetRoomUser().Z -= 0.35;
                                    Session.GetRoomUser().isSitting = true;
                                    Session.GetRoomUser().UpdateNeeded = true;
                                }
                                catch { }
                            }
                            else
                            {
                                Session.GetRoomUser().RotBody--;
                                Session.GetRoomUser().Statusses.Add("sit", "1.0");
                                Session.GetRoomUser().Z -= 0.35;
                                Session.GetRoomUser().isSitting = true;
                                Session.GetRoomUser().UpdateNeeded = true;
                            }
                        }

                        // Pescando and the 'pesca' timer are set together to mark the active
                        // session.
                        Session.GetRoleplay().Pescando = true;
                        Session.GetRoleplay().AdmTiempos.CrearTiempo("pesca", 1000);
                        Juego.Chat(Session, "*comenzo a pescar*", ChatColor.Red);

                        Session.GetRoomUser().ApplyEffect(306);

                        // The 30 cooldown is armed only once fishing has actually started.
                        Session.GetRoleplay().MultiplesColisiones["pescar"] = 30;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                }
            }
        }
    }
}
