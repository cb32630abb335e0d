/*
 * Toggles strength training in the gym. A first call near the weights starts a Fuerza session, as
 * long as the player is under the level cap for their VIP rank. A call while already training
 * stops the session. A 40 cooldown under "entrenar" gates both uses, but only a successful start
 * sets it.
 */
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class PesasComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_gimnasio_pesas"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Comenzar a levantar pesas."; }
        }

        public void Execute(HabboHotel.GameClients.GameClient Session, Room Room, string[] Params)
        {
            // The player must be in room Juego.SalaGimnasio.
            if (Session.GetHabbo().CurrentRoomId != HabboHotel.Roleplay.Juego.SalaGimnasio)
                Session.SendWhisper("Debes estar en el gimnasio para comenzar a correr.");
            else
            {
                if (Session.GetRoleplay().Trabajando)
                    Session.SendWhisper("No puedes hacer esto mientras trabajas.");
                else
                {
                    if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("entrenar"))
                    {
                        Session.GetRoleplay().MultiplesColisiones.Add("entrenar", 0);
                    }
                    // A non-zero "entrenar" counter blocks both starting and stopping, and
                    // whispers the remaining count out of 40.
                    if (Session.GetRoleplay().MultiplesColisiones["entrenar"] > 0)
                        Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["entrenar"] + "/40]");
                    else
                    {
                        // Stopping only clears Entrenando. There is no chat line and no new
                        // cooldown, so training can be restarted as soon as the counter allows.
                        if (Session.GetRoleplay().Entrenando)
                        {
                            Session.GetRoleplay().Entrenando = false;                            
                        }
                        else
                        {
                            // The player must be within range 0 of the weights item, as checked by
                            // DistanciaItem.
                            if (!Session.GetRoleplay().DistanciaItem(Room, 900388, 0))
                            {
                                Session.SendWhisper("Debes estar mas cerca de las pesas para comenzar a entrenar.");
                            }
                            else
                            {
                                // Below VIP rank 2 the cap is 10; VIPs pass here and only meet
                                // the cap of 15 below.
                                if (Session.GetRoleplay().FuerzaNivel >= 10 && Session.GetHabbo().VIPRank < 2)
                                {
                                    Session.SendWhisper("Ya tienes el nivel maximo de fuerza consigue la membresia VIP para aumentar el nivel maximo.");                                    
                                }
                                else
                                {
                                    // This cap of 15 applies to everyone. Example: a VIPRank 2
                                    // player at level 12 continues, while a VIPRank 1 player at
                                    // level 10 was already stopped above.
                                    if (Session.GetRoleplay().FuerzaNivel >= 15)
                                    {
                                        Session.SendWhisper("Ya tienes el nivel maximo de fuerza permitido en el juego.");
                                    }
                                    else
                                    {
                                        HabboHotel.Roleplay.Juego.Chat(Session, "*comenzo a levantar pesas*", 11);
                                        Session.GetRoleplay().Entrenando = true;
                                        Session.GetRoleplay().TipoEntrenamiento = HabboHotel.Roleplay.Rol.TiposEntrenamiento.Fuerza;
                                        // A session starts with EntrenamientoTiempo at 1 and an
                                        // "entrenamiento" entry created in AdmTiempos with 1000
                                        // and false.
                                        Session.GetRoleplay().EntrenamientoTiempo = 1;
                                        Session.GetRoleplay().AdmTiempos.CrearTiempo("entrenamiento", 1000, false);
                                        Session.GetRoleplay().MultiplesColisiones["entrenar"] = 40;
                                        Session.GetRoleplay().CheckingMultiCooldown = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
