/*
 * Parks the vehicle the player is driving, in a room whose description allows cars, unless a car
 * is already stored at the player's exact position. Official vehicles are dismounted by clearing
 * their flags. A CamionValores drops any cargo state and is parked through Juego.Estacionar with
 * "valores". A personal car is marked as parked in the city and passed to Juego.Estacionar. In
 * every case the player's effect returns to the equipped weapon's, or to none, and a 15 cooldown
 * is set.
 */
using System;
using Plus.HabboHotel.Roleplay;
using Plus.Database;
using System.Data;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Rooms.AI;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EstacionarseComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_automoviles_estacionarse"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Estacionar automovil."; }
        }

        public void Execute(HabboHotel.GameClients.GameClient Session, Room Room, string[] Params)
        {
            // This is the same room rule the driving command uses, so the whisper repeats its
            // wording.
            if (!Room.Description.Contains("auto") && !Room.Description.Contains("garage"))            
                Session.SendWhisper("En esta sala no se puede conducir.");            
            else
            {
                if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
                    Session.SendWhisper("No puedes hacer esto ahora.");
                else
                {
                    // The request is refused only when no personal car is being driven, meaning
                    // Conduciendo is false or AutoEquipado is null, and none of the seven official
                    // vehicle flags is set.
                    if ((!Session.GetRoleplay().Conduciendo || Session.GetRoleplay().AutoEquipado == null) && (!Session.GetRoleplay().Ambulancia && !Session.GetRoleplay().Patrulla && !Session.GetRoleplay().PatrullaTransito && !Session.GetRoleplay().CamionSwat && !Session.GetRoleplay().CamionValores && !Session.GetRoleplay().CamionBasura && !Session.GetRoleplay().CamionBomberos))
                        Session.SendWhisper("No estas conduciendo un auto.");
                    else
                    {
                        if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("estacionarse"))
                        {
                            Session.GetRoleplay().MultiplesColisiones.Add("estacionarse", 0);
                        }
                        // A non-zero "estacionarse" counter blocks parking and whispers the
                        // remaining count out of 15.
                        if (Session.GetRoleplay().MultiplesColisiones["estacionarse"] > 0)
                            Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["estacionarse"] + "/15]");
                        else
                        {
                            RoomUser Usuario = Session.GetHabbo().GetRoomUser();

                            using (IQueryAdapter adap = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                            {
                                // The spot counts as occupied only when a row matches this room
                                // and exact X, Y and Z. A car on the same tile at a different
                                // height does not count.
                                adap.SetQuery("SELECT usuario_id,multa,propietario_id FROM rol_usuarios_autos WHERE sala_id = @furni_sala AND posicion_x = @furni_x AND posicion_y = @furni_y AND posicion_z = @furni_z");
                                adap.AddParameter("furni_x", Usuario.X);
                                adap.AddParameter("furni_y", Usuario.Y);
                                adap.AddParameter("furni_z", Usuario.Z);
                                adap.AddParameter("furni_sala", Session.GetHabbo().CurrentRoomId);                               

                                DataRow Rows = adap.GetRow();

                                if (Rows != null)
                                {
                                    // Returning here disposes the adapter through the using block
                                    // and skips the cooldown, so the player can retry at once
                                    // elsewhere.
                                    Session.SendWhisper("Ya hay un auto estacionado aqui.");
                                    return;
                                }
                            }

                            // Official vehicles other than CamionValores are left by clearing
                            // FastWalking and all six flags. Juego.Estacionar is not called for
                            // them.
                            if (Session.GetRoleplay().Ambulancia || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().Patrulla || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionBasura || Session.GetRoleplay().CamionBomberos)
                            {
                                
                                Usuario.FastWalking = false;
                                Juego.Chat(Session, "*estaciono el auto oficial*", 25);
                                // After getting out, the effect goes back to the equipped weapon's
                                // effect, or to 0 when no weapon is held.
                                if (Session.GetRoleplay().ArmaEquipada != null)
                                    Usuario.ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);
                                else
                                    Usuario.ApplyEffect(0);

                                Session.GetRoleplay().Ambulancia = false;
                                Session.GetRoleplay().Patrulla = false;
                                Session.GetRoleplay().PatrullaTransito = false;
                                Session.GetRoleplay().CamionBasura = false;
                                Session.GetRoleplay().CamionSwat = false;
                                Session.GetRoleplay().CamionBomberos = false;
                            }
                            else if (Session.GetRoleplay().CamionValores)
                            {
                                // A loaded CamionValores has CamionCarga, ValoresTiempo and
                                // ValoresCarga reset before it is parked.
                                if (Session.GetRoleplay().CamionCarga)
                                {
                                    Session.GetRoleplay().CamionCarga = false;
                                    Session.GetRoleplay().ValoresTiempo = 0;
                                    Session.GetRoleplay().ValoresCarga = 0;
                                    
                                }
                                Juego.Estacionar(Session, Usuario, Room, "valores", false);
                                if (Session.GetRoleplay().ArmaEquipada != null)
                                    Usuario.ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);
                                else
                                    Usuario.ApplyEffect(0);
                            }
                            else
                            {
                                Juego.Chat(Session, "*estaciono su " + Session.GetRoleplay().AutoEquipado.Garage + "*", 25);
                            
                                // With under 5 litres of fuel or any fine, only CanWalk is set and
                                // the speed flags stay on. Otherwise all four speed flags are
                                // cleared. Example: Combustible 4 keeps FastWalking set after
                                // parking.
                                if (Session.GetRoleplay().AutoEquipado.Combustible < 5 || Session.GetRoleplay().AutoEquipado.Multa > 0)                                                    
                                    Usuario.CanWalk = true;
                                else
                                {
                                    Usuario.FastWalking = false;
                                    Usuario.SuperFastWalking = false;
                                    Usuario.MegaFastWalking = false;
                                    Usuario.SuperMegaFastWalking = false;
                                }

                                // Ciudad is set before Juego.Estacionar runs, with an empty kind
                                // and true.
                                Session.GetRoleplay().AutoEquipado.Ciudad = true;
                                Juego.Estacionar(Session, Usuario, Room, "", true);
                                if (Session.GetRoleplay().ArmaEquipada != null)
                                    Usuario.ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);
                                else
                                    Usuario.ApplyEffect(0);
                            }
                            // The cooldown is reached only when parking went ahead, since an
                            // occupied spot returned earlier.
                            Session.GetRoleplay().MultiplesColisiones["estacionarse"] = 15;
                            Session.GetRoleplay().CheckingMultiCooldown = true;
                        }
                    }
                }
            }
        }
    }
}
