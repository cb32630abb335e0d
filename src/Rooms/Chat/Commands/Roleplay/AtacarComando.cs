/*
 * Sends the caller's walked pet toward another player in the same room and marks it as attacking
 * that player. The command needs exactly one argument, and a pet must be attached to the caller's
 * room user and flagged as walked. The target must be online, in the caller's room, alive, not
 * held in custody, and not an on-duty transit or paramedic employee. On success it only starts a
 * move and records Atacando and Objetivo on the pet data; DejarAtacarComando clears those same two
 * fields.
 */
using System.Drawing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class AtacarComando : IChatCommand
    {
        public string PermissionRequired => "comando_mascotas_atacar";

        public string Parameters => "";

        public string Description => "Atacar un usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            GameClient User = null;
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :atacar %usuario%", 1);
            }
            else
            {
                if (Session.GetHabbo().GetRoomUser().Mascota == null)
                {
                    Session.SendWhisper("No tienes una mascota paseando.", 1);
                }
                else
                {
                    // The lookup is by username across all connected clients, so the room match is
                    // checked further down, not here.
                    User = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
                    if (User == null)
                    {
                        Session.SendWhisper("No se encontro tu mascota o el usuario.", 1);
                    }
                    else
                    {
                        if (!Session.GetHabbo().GetRoomUser().Mascota.PetData.Paseo)
                        {
                            Session.SendWhisper("Tu mascota no esta siendo paseada.", 1);
                            // Reaching this branch means a pet is attached but not on a walk, so
                            // any leftover attack flag is cleared.
                            Session.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                        }
                        else
                        {
                            // && binds tighter than ||, so custody blocks only when Arrestado is
                            // true and Fugado is false; an escaped prisoner (Arrestado true,
                            // Fugado true) can still be targeted.
                            if (User.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId || User.GetRoleplay().Arrestado && !User.GetRoleplay().Fugado || User.GetRoleplay().Muerto || User.GetRoleplay().Vida < 1)
                            {
                                Session.SendWhisper("No puedes atacar a esta persona.", 1);
                            }
                            else if (Juego.EmpleoPermiso(User, "transito") && User.GetRoleplay().Trabajando || Juego.EmpleoPermiso(User, "paramedico") && User.GetRoleplay().Trabajando)
                            {
                                Session.SendWhisper("No puedes atacar a esta persona.", 1);
                            }
                            else
                            {
                                Juego.Chat(Session, "*le ordeno a " + Session.GetHabbo().GetRoomUser().Mascota.PetData.Name + " que ataque a " + User.GetHabbo().Username + "*", 3);
                                // The pet is sent to a walkable tile that the game map picks from
                                // the target's position, rather than onto the target's own tile.
                                Point Posicion = Room.GetGameMap().PosicionCaminable(User);
                                Session.GetHabbo().GetRoomUser().Mascota.MoveTo(Posicion.X, Posicion.Y);
                                // Atacando and Objetivo are set together; this pair is what
                                // DejarAtacarComando and SuicidarseComando later reset.
                                Session.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = true;
                                Session.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = User;
                            }
                        }
                    }
                }
            }
        }
    }
}
