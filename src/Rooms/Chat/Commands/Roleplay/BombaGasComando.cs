/*
 * Handles a SWAT gas-bomb chat command that stuns everyone near the caller. The command is guarded
 * by a per-caller cooldown stored under "bomba_gas" in MultiplesColisiones. It then goes through
 * the room's users under a lock and freezes each eligible one at distance below 16. While doing
 * so, it takes stunned users out of the shared prison riot list and cancels an escape if its
 * helper is hit. The 120 cooldown is set after the loop whether or not anyone was stunned.
 */
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Communication.Packets.Outgoing.Rooms.Chat;
    using Plus.HabboHotel.Roleplay;
    using System.Drawing;

    class BombaGasComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_swat_bomba_gas"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Lanzar bomba de gas."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            var CantidadParalizados = 0;
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }

            // As && binds tighter than ||, either the "comandos_empresas" right alone, or the SWAT
            // job permission while working, lets the command run.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "swat") && Session.GetRoleplay().Trabajando)
            {
                #region Multi check

                // The key is created with 0 on first use, so the indexer read below cannot throw
                // KeyNotFoundException.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("bomba_gas"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("bomba_gas", 0);
                }

                // Any value above 0 blocks the command. The whisper shows that value against 120.
                if (Session.GetRoleplay().MultiplesColisiones["bomba_gas"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["bomba_gas"] + "/" + 120 + "]");
                    return;
                }

                #endregion Multi check

                // The room's user collection is locked while it is enumerated and changed.
                lock (Room.GetRoomUserManager().GetRoomUsers())
                {
                    foreach (RoomUser User in Room.GetRoomUserManager().GetRoomUsers())
                    {
                        #region !

                        // Users without a client, Habbo or roleplay data, the caller, and sleeping
                        // users are all skipped.
                        if (User == null)
                        {
                            continue;
                        }

                        if (User.GetClient() == null)
                        {
                            continue;
                        }

                        if (User.GetClient().GetHabbo() == null)
                        {
                            continue;
                        }

                        if (User.GetClient().GetRoleplay() == null)
                        {
                            continue;
                        }

                        if (Session.GetHabbo().Id == User.UserId)
                        {
                            continue;
                        }

                        if (User.IsAsleep)
                        {
                            continue;
                        }

                        #endregion !

                        Point MyPoints = new Point(Session.GetHabbo().GetRoomUser().Coordinate.X, Session.GetHabbo().GetRoomUser().Coordinate.Y);
                        Point TargetPoints = new Point(User.Coordinate.X, User.Coordinate.Y);
                        // Users at distance 16.0 or more are not affected. A user at 15.9 is
                        // stunned.
                        double Distance = Juego.GetDistanceBetweenPoints2D(MyPoints, TargetPoints);

                        if (Distance >= 16.0)
                        {
                            continue;
                        }

                        // A stunned rioter leaves the riot and loses the Motin flag. If rioters
                        // remain, each gets two whispers with the new count. If none remain, the
                        // riot is announced as over and the list is cleared.
                        if (Juego.MotinPrisioneros.Contains(User.GetClient()))
                        {
                            Juego.MotinPrisioneros.Remove(User.GetClient());
                            User.GetClient().GetRoleplay().Motin = false;
                            if (Juego.MotinPrisioneros.Count >= 1)
                            {
                                foreach (GameClients.GameClient Prisionero in Juego.MotinPrisioneros)
                                {
                                    Prisionero.SendWhisper(User.GetClient().GetHabbo().Username + " fue paralizado y quedo fuera del motin");
                                    Prisionero.SendWhisper("Ya solo quedan " + Juego.MotinPrisioneros.Count + " prisioneros en el motin.");
                                }
                            }
                            else
                            {
                                PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, "Despues de una larga lucha el motin en la prision fue controlado.");
                                Juego.MotinPrisioneros.Clear();
                            }
                        }
                        // Stunning the escape helper cancels the whole escape in progress.
                        if (Juego.FugaAyudante == User.GetClient())
                        {
                            Juego.FugaAyudante = null;
                            Juego.FugaUsuario = null;
                            Juego.Fuga = false;
                        }

                        User.GetClient().SendWhisper("El gas bomba te aturdio.", 0);
                        // The stun combines a "paralizar" timer entry, a flood-control packet with
                        // 25, Frozen, CanWalk false and clearing of the current path.
                        User.GetClient().GetRoleplay().AdmTiempos.CrearTiempo("paralizar", 1000);
                        User.GetClient().SendPacket(new FloodControlComposer(25));
                        User.Frozen = true;
                        User.CanWalk = false;
                        User.ClearMovement(true);
                        CantidadParalizados = CantidadParalizados + 2;
                    }
                }

                Juego.Chat(Session, "*lanzo una bomba de gas a la sala*", 37);
                PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, false, "Lance una bomba de gas en la sala " + Room.Name);
                // The cooldown and CheckingMultiCooldown are set only here, after the stun loop,
                // so a refused use leaves them unchanged.
                Session.GetRoleplay().MultiplesColisiones["bomba_gas"] = 120;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
