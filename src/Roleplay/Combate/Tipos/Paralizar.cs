/*
 * Handles a stun-gun shot from one player at another. After checking the target and the loaded
 * charge, it measures the distance between the two. Within range, it drops the target from a
 * prison riot or an escape attempt and freezes them with a "paralizar" timer. Out of range, it
 * only reports a miss. Any shot that is fired uses one charge from the equipped weapon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay.Combate;

namespace Plus.HabboHotel.Roleplay.Combate.Tipos
{
    class Paralizar : ICombate
    {
        public void Execute(GameClient Usuario, GameClient Objetivo, Room Sala)
        {
            // Each guard below ends the call without using a charge.
            if (Objetivo == null)
            {
                Usuario.SendWhisper("No se encontro el usuario.");
            }
            else if (Objetivo.GetHabbo().Username == Usuario.GetHabbo().Username)
            {
                Usuario.SendWhisper("No puedes paralizarte a ti mismo.");
            }
            else if (Usuario.GetRoleplay().ArmaEquipada.BalasCartucho < 1)
            {
                // With the Recargar setting on, an empty weapon reloads automatically through the
                // registered "recargar" combat type. Either way, no shot is fired on this call.
                if (Usuario.GetRoleplay().Recargar)
                    AdmCombate.TipoCombate("recargar").Execute(Usuario, null, Sala);
                else
                    Usuario.SendWhisper("El arma paralizadora necesita ser recargada.", 0);
                return;
            }
            else
            {
                Point usuarioCoords = new Point(Usuario.GetHabbo().GetRoomUser().Coordinate.X, Usuario.GetHabbo().GetRoomUser().Coordinate.Y);
                Point victimaCoords = new Point(Objetivo.GetHabbo().GetRoomUser().Coordinate.X, Objetivo.GetHabbo().GetRoomUser().Coordinate.Y);
                // The shot only lands when Juego.GetDistanceBetweenPoints2D between the two tile
                // coordinates is at most 4.
                double distanciaParalizar = Juego.GetDistanceBetweenPoints2D(usuarioCoords, victimaCoords);
                if (distanciaParalizar <= 4)
                {
                    // A target who is already paralyzed or frozen ends the call before the charge
                    // is used.
                    if (Objetivo.GetRoleplay().Paralizado || Objetivo.GetHabbo().GetRoomUser().Frozen)
                        return;
                    Juego.Chat(Usuario, "*disparo su arma paralizadora hacia " + Objetivo.GetHabbo().Username + ", causando que se detenga*", 37);
                    // A paralyzed rioter is removed from MotinPrisioneros. The shooter is credited
                    // in history with arresting them.
                    if (Juego.MotinPrisioneros.Contains(Objetivo))
                    {
                        Juego.MotinPrisioneros.Remove(Objetivo);
                        Objetivo.GetRoleplay().Motin = false;
                        // When the last rioter has been removed, the riot ends with a public
                        // announcement. Otherwise, each remaining rioter is told who dropped out
                        // and how many are left.
                        if (Juego.MotinPrisioneros.Count < 1)
                        {
                            PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, "Despues de una larga lucha el motin en la prision fue controlado");
                            Juego.MotinPrisioneros.Clear();
                        }
                        else
                        {
                            foreach (GameClient User in Juego.MotinPrisioneros)
                            {
                                User.SendWhisper(Objetivo.GetHabbo().Username + " fue paralizado y quedo fuera del motin");
                                User.SendWhisper("Ya solo quedan " + Juego.MotinPrisioneros.Count + " prisioneros en el motin.");
                            }
                        }
                        Juego.InsertarHistoriaUsuario(Objetivo.GetHabbo().Id, "Fue parte de un motin en la prision");
                        Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Arresto a " + Objetivo.GetHabbo().Username + " participante de un motin");
                    }
                    // Stunning either the escaping user or the helper cancels the whole escape and
                    // clears both references.
                    if (Juego.FugaAyudante == Objetivo || Juego.FugaUsuario == Objetivo)
                    {
                        Juego.FugaAyudante = null;
                        Juego.FugaUsuario = null;
                        Juego.Fuga = false;
                    }
                    // Freezing sets Frozen, blocks walking and clears pending movement, then
                    // starts the "paralizar" timer. A flood-control packet with 10 is also sent to
                    // the target.
                    Objetivo.SendPacket(new FloodControlComposer(10));
                    Objetivo.GetHabbo().GetRoomUser().Frozen = true;
                    Objetivo.GetHabbo().GetRoomUser().CanWalk = false;
                    Objetivo.GetHabbo().GetRoomUser().ClearMovement(true);
                    Objetivo.GetRoleplay().AdmTiempos.CrearTiempo("paralizar", 1000, false);
                }
                else
                {
                    Juego.Chat(Usuario, "*disparo su arma paralizadora hacia " + Objetivo.GetHabbo().Username + ", pero fallo*", 37);
                }
                // The charge is used on both a hit and a miss.
                Usuario.GetRoleplay().ArmaEquipada.BalasCartucho -= 1;
            }
        }
        /// <summary>
        /// This class gives bots no stun behaviour.
        /// </summary>
        public void ExecuteBot(GameClient Usuario, Room Sala, RoomUser Bot = null)
       { }
    }

}
