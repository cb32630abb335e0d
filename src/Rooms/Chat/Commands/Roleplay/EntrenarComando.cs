/*
 * Chat command that starts or stops gym training. It checks the room, working status, argument
 * count and a 40-unit cooldown; a call made while Entrenando is true just clears the flag.
 * Otherwise the argument picks strength ("pesas"/"fuerza") or defense ("correr"/"defensa"). Each
 * needs nearness to a furniture item and a level below the cap, which is 10 without VIPRank 2 and
 * 15 overall. A successful start sets Entrenando, TipoEntrenamiento and EntrenamientoTiempo and
 * registers an "entrenamiento" timer of 1000 with AdmTiempos.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.Sockets;
using Plus.Sockets.Eventos;
using Plus.Utilities;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EntrenarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_gimnasio_entrenar"; }
        }

        public string Parameters
        {
            get { return "%tipo%"; }
        }

        public string Description
        {
            get { return "Entrenar un fuerza o defensa."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetHabbo().CurrentRoomId != Juego.SalaGimnasio)
            {
                Session.SendWhisper("Debes estar en el gimnasio para comenzar a entrenar.");
                return;
            }
            if (Session.GetRoleplay().Trabajando)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.");
                return;
            }
            // Exactly one argument is accepted, so "pesas" passes but "correr rapido" is refused
            // here.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :entrenar %entrenamiento%");
                return;
            }

            // Seeds the "entrenar" counter at 0 so the read below cannot throw on first use.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("entrenar")) { Session.GetRoleplay().MultiplesColisiones.Add("entrenar", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["entrenar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["entrenar"] + "/40]");
                return;
            }

            // Reached only when the cooldown is zero, so stopping is subject to the same wait.
            // This path returns before the cooldown is reset, so an immediate restart is possible.
            if (Session.GetRoleplay().Entrenando)
            {
                Session.GetRoleplay().Entrenando = false;
                return;
            }

            // With Params.Length fixed at 2 by the check above, this is just Params[1]; ToLower
            // below makes the match case-insensitive.
            string Texto = Params.Length >= 1 ? CommandManager.MergeParams(Params, 1) : "";

            if (string.IsNullOrEmpty(Texto))
            {
                Session.SendWhisper("No se encontro el tipo de entrenamiento.");
                return;
            }

            switch (Texto.ToLower())
            {
                case "pesas":
                case "fuerza":                    
                    // A failed nearness check breaks out of the switch rather than returning, so
                    // it still reaches the cooldown at the end.
                    if (!(Session.GetRoleplay().DistanciaItem(Room, 900388, 0)))
                    {
                        Session.SendWhisper("Debes estar mas cerca de las pesas para comenzar a entrenar.");
                        break;
                    }
                    // Example: FuerzaNivel 10 with VIPRank 1 is refused here. With VIPRank 2,
                    // level 12 may train, and level 15 is refused by the next check for everyone.
                    if (Session.GetRoleplay().FuerzaNivel >= 10 && Session.GetHabbo().VIPRank < 2)
                    {
                        Session.SendWhisper("Ya tienes el nivel maximo de fuerza consigue la membresia VIP para aumentar el nivel maximo.");
                        break;
                    }
                    if (Session.GetRoleplay().FuerzaNivel >= 15)
                    {
                        Session.SendWhisper("Ya tienes el nivel maximo de fuerza permitido en el juego.");
                        break;
                    }

                    Juego.Chat(Session, "*comenzo a levantar pesas*", 11);

                    Session.GetRoleplay().Entrenando = true;
                    Session.GetRoleplay().TipoEntrenamiento = TiposEntrenamiento.Fuerza;
                    // Starts the session counter at 1 for the new session.
                    Session.GetRoleplay().EntrenamientoTiempo = 1;
                    Session.GetRoleplay().AdmTiempos.CrearTiempo("entrenamiento", 1000, false);
                    break;
                case "correr":
                case "defensa":
                    if (!(Session.GetRoleplay().DistanciaItem(Room, 9048, 0)))
                    {
                        Session.SendWhisper("Debes estar mas cerca de la maquina de correr para comenzar a entrenar.");
                        break;
                    }
                    if (Session.GetRoleplay().DefensaNivel >= 10 && Session.GetHabbo().VIPRank < 2)
                    {
                        Session.SendWhisper("Ya tienes el nivel maximo de defensa consigue la membresia VIP para aumentar el nivel maximo.");
                        break;
                    }
                    if (Session.GetRoleplay().DefensaNivel >= 15)
                    {
                        Session.SendWhisper("Ya tienes el nivel maximo de defensa permitido en el juego.");
                        break;
                    }

                    Juego.Chat(Session, "*comenzo a correr*", 11);

                    Session.GetRoleplay().Entrenando = true;
                    Session.GetRoleplay().TipoEntrenamiento = TiposEntrenamiento.Defensa;
                    Session.GetRoleplay().EntrenamientoTiempo = 1;
                    // Marks the avatar as walking and adds an "mv" status aimed at its own tile.
                    // Z's decimal comma is replaced with a dot so the coordinate text is the same
                    // under any culture.
                    Session.GetHabbo().GetRoomUser().IsWalking = true;
                    Session.GetHabbo().GetRoomUser().Statusses.Add("mv", Session.GetHabbo().GetRoomUser().X + "," + Session.GetHabbo().GetRoomUser().Y + "," + Session.GetHabbo().GetRoomUser().Z.ToString().Replace(',', '.'));
                    Session.GetRoleplay().AdmTiempos.CrearTiempo("entrenamiento", 1000, false);
                    break;
                default:
                    Session.SendWhisper("Uso del comando - :entrenar %correr/pesas%");
                    break;
            };
            // Every switch branch reaches here, including the failed nearness or level checks and
            // the default usage message. So every attempt that passed the earlier checks starts
            // the 40-unit cooldown.
            Session.GetRoleplay().MultiplesColisiones["entrenar"] = 40;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
