/*
 * Handles the police arrest chat command, which jails a handcuffed player for a given number of
 * minutes. Execute checks the caller's rights and the arguments, then requires the target to be
 * online, not the caller, handcuffed, not already arrested and within range 1. It then strips the
 * target of vehicle, weapon, running activities, duty flags and pet. It clears escape and wanted
 * state in the shared static Juego fields, marks the target arrested and moves them to
 * Juego.SalaPrision. Last, it logs the arrest and updates stats, weekly counters, achievements and
 * experience on both sides.
 */
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ArrestarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_policia_arrestar"; }
        }

        public string Parameters
        {
            get { return "%usuario% %minutos%"; }
        }

        public string Description
        {
            get { return "Arrestar usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Callers who lack the "comandos_empresas" right and have no company are turned away
            // without any message.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }

            // Since && binds tighter than ||, the "comandos_empresas" right is enough on its own.
            // Without it, the caller must hold the police job permission and be working.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                // Exactly three tokens are accepted: the command word, the username and the
                // minutes. Any extra word makes the command print its usage.
                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :arrestar %usuario% %tiempo%");
                    return;
                }
                var Username = Params.Length >= 1 ? Params[1] : "";
                var Minutos = 0;

                if (string.IsNullOrEmpty(Username)) { Session.SendWhisper("No se encontro el usuario."); return; }
                else if (int.TryParse(Params[2], out Minutos))
                {
                    // Callers below rank 8 may give at most 15 minutes, so 20 is refused for rank
                    // 7. The escape bonus is added later and is not limited by this check.
                    if (Session.GetHabbo().Rank < 8 && Minutos > 15) { Session.SendWhisper("No puedes dar demasiado tiempo."); return; }

                    GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
                    // Comparing the Habbo objects stops a caller from arresting themself.
                    if (TargetClient == null || TargetClient.GetHabbo() == Session.GetHabbo()) { Session.SendWhisper("No se encontro el usuario o eres tu mismo."); return; }
                    // Only a target marked Esposado (set by the handcuff command) can be arrested,
                    // and never twice.
                    if (!TargetClient.GetRoleplay().Esposado) { Session.SendWhisper(TargetClient.GetHabbo().Username + " no esta esposado."); return; }
                    if (TargetClient.GetRoleplay().Arrestado) { Session.SendWhisper(TargetClient.GetHabbo().Username + " ya esta arrestado."); return; }

                    // All the arrest steps below run only when DistanciaUsuario allows a range of
                    // 1. Otherwise the command ends silently.
                    if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, TargetClient.GetRoleplay().GetRoomUser, 1))
                    {
                        if (TargetClient.GetRoleplay().AutoEquipado != null)
                        {
                            // The equipped car is saved back before parking. The last Estacionar
                            // flag is true only when the room description contains "ciudad".
                            TargetClient.GetRoleplay().GuardarAutos(TargetClient.GetRoleplay().AutoEquipado);
                            if (Room.Description.Contains("ciudad"))
                                Juego.Estacionar(TargetClient, TargetClient.GetHabbo().GetRoomUser(), Room, "", true);
                            else
                                Juego.Estacionar(TargetClient, TargetClient.GetHabbo().GetRoomUser(), Room, "", false);
                        }

                        if (TargetClient.GetRoleplay().ArmaEquipada != null)
                        {
                            // The weapon is saved to the player's stored weapons before the
                            // equipped slot is cleared.
                            TargetClient.GetRoleplay().GuardarArmas(TargetClient.GetRoleplay().ArmaEquipada);
                            TargetClient.GetRoleplay().ArmaEquipada = null;
                        }

                        // Each activity in progress is switched off, and its counter is reset in
                        // the same step.
                        if (TargetClient.GetRoleplay().Trabajando) { TargetClient.GetRoleplay().Trabajando = false; TargetClient.GetRoleplay().TrabajoTiempo = 0; }
                        if (TargetClient.GetRoleplay().Entrenando) { TargetClient.GetRoleplay().Entrenando = false; TargetClient.GetRoleplay().EntrenamientoTiempo = 0; TargetClient.GetRoleplay().TipoEntrenamiento = TiposEntrenamiento.Ninguna; }
                        if (TargetClient.GetRoleplay().CapturandoTerritorio) { TargetClient.GetRoleplay().CapturandoTerritorio = false; TargetClient.GetRoleplay().TerritorioTiempo = 0; }
                        if (TargetClient.GetRoleplay().RobandoCajero) { TargetClient.GetRoleplay().RobandoCajero = false; TargetClient.GetRoleplay().CajeroTiempo = 0; }
                        if (TargetClient.GetRoleplay().Leyendo) { TargetClient.GetRoleplay().Leyendo = false; TargetClient.GetRoleplay().LecturaTiempo = 0; }
                        if (TargetClient.GetRoleplay().RobandoBoveda) { TargetClient.GetRoleplay().RobandoBoveda = false; TargetClient.GetRoleplay().BovedaTiempo = 0; }
                        // Vehicle and duty flags are plain booleans, so they are only cleared.
                        if (TargetClient.GetRoleplay().Patrulla) TargetClient.GetRoleplay().Patrulla = false;
                        if (TargetClient.GetRoleplay().CamionSwat) TargetClient.GetRoleplay().CamionSwat = false;
                        if (TargetClient.GetRoleplay().CamionValores) TargetClient.GetRoleplay().CamionValores = false;
                        if (TargetClient.GetRoleplay().Ambulancia) TargetClient.GetRoleplay().Ambulancia = false;
                        if (TargetClient.GetRoleplay().PatrullaTransito) TargetClient.GetRoleplay().PatrullaTransito = false;
                        if (TargetClient.GetRoleplay().StaffLaborando) TargetClient.GetRoleplay().StaffLaborando = false;
                        if (TargetClient.GetRoleplay().EmbajadorLaborando) TargetClient.GetRoleplay().EmbajadorLaborando = false;

                        if (TargetClient.GetHabbo().GetRoomUser().Mascota != null)
                        {
                            // The pet's room placement and behaviour fields are reset before it
                            // goes back to the inventory.
                            TargetClient.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                            TargetClient.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                            TargetClient.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                            TargetClient.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                            TargetClient.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                            TargetClient.GetHabbo().GetInventoryComponent().TryAddPet(TargetClient.GetHabbo().GetRoomUser().Mascota.PetData);
                            // The pet bot is removed from the room and the pet inventory packet is
                            // sent. Mascota is nulled only after that, because these lines still
                            // read it.
                            Room.GetRoomUserManager().RemoveBot(TargetClient.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                            TargetClient.SendPacket(new Communication.Packets.Outgoing.Inventory.Pets.PetInventoryComposer(TargetClient.GetHabbo().GetInventoryComponent().GetPets()));
                            TargetClient.GetHabbo().GetRoomUser().Mascota = null;
                        }

                        // Arresting the escape helper clears the escape in progress.
                        if (Juego.FugaAyudante == TargetClient)
                        {
                            Juego.FugaAyudante = null;
                            Juego.FugaUsuario = null;
                            Juego.Fuga = false;
                        }

                        // The target leaves the shared wanted list once arrested.
                        if (Juego.ListaBuscados.Contains(TargetClient))
                            Juego.ListaBuscados.Remove(TargetClient);

                        if (TargetClient.GetRoleplay().Fugado)
                        {
                            // An escaped prisoner gets 10 extra minutes, so a 15-minute arrest
                            // becomes 25. The Fugado flag is then cleared.
                            Minutos = Minutos + 10;
                            TargetClient.GetRoleplay().Fugado = false;
                        }
                        TargetClient.GetHabbo().Effects().ApplyEffect(0);
                        // Wanted level, last room and wanted flag are reset together, so the
                        // player is no longer wanted.
                        TargetClient.GetRoleplay().NivelBuscado = 0;
                        TargetClient.GetRoleplay().UltimaSala = 0;
                        TargetClient.GetRoleplay().Buscado = false;
                        TargetClient.GetRoleplay().Arrestado = true;
                        // ArrestadoDurante keeps the final minutes, bonus included, and a
                        // "prision" entry is created in the target's AdmTiempos.
                        TargetClient.GetRoleplay().ArrestadoDurante = Minutos;
                        TargetClient.GetRoleplay().AdmTiempos.CrearTiempo("prision", 1000);
                        Juego.EnviarUsuario(TargetClient, Juego.SalaPrision);

                        // The shown minutes already include any escape bonus.
                        Juego.Chat(Session, "*envie a " + TargetClient.GetHabbo().Username + " a la prisión durante " + Minutos + " minutos*", 37);
                        Juego.InsertarMovimiento(Session.GetHabbo().Id, TargetClient.GetHabbo().Id, 3);
                        PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, false, "Arreste a " + TargetClient.GetHabbo().Username + " por " + Minutos + " minutos");
                        // Both officer and prisoner get all-time and weekly counters plus an
                        // achievement step. Only the officer gains 10 experience.
                        Session.GetRoleplay().AgregarEstadistica(TipoEstadistica.Arrestos, 1);
                        TargetClient.GetRoleplay().AgregarEstadistica(TipoEstadistica.Arrestado, 1);
                        Session.GetRoleplay().AgregarSemanal(TipoSemanales.Arrestos, 1);
                        TargetClient.GetRoleplay().AgregarSemanal(TipoSemanales.Arrestado, 1);
                        PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Arrestos", 1);
                        PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(TargetClient, "ACH_Arrestado", 1);
                        NivelesRol.darExperiencia(Session, 10);
                        TargetClient.SendNotification("Fuiste arrestado por " + Session.GetHabbo().Username + " durante " + Minutos + " minutos.");
                    }
                }
            }
        }
    }
}
