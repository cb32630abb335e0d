/*
 * Pairs one arrested prisoner with one helper who is not arrested to start a prison break from the
 * prison room, keeping both in Juego.FugaUsuario and Juego.FugaAyudante. Whichever role arrives
 * first waits in its slot. When the other role runs the command, Juego.Fuga is set and a "fuga"
 * timer is created on that second caller. The break is refused while the caller is in the riot,
 * while fewer than Juego.PoliciasFuga police are on the list, or while a break is running.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Users;
using Plus.Communication.Packets.Outgoing;
using Plus;
using System;
using System.Linq;
using Plus.HabboHotel.Items;
using Plus.Database.Interfaces;
using Plus.Utilities;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class FugaComando : IChatCommand
    {
		public string PermissionRequired
		{
			get { return "comando_crimen_fuga"; }
		}

		public string Parameters
		{
			get { return ""; }
		}

		public string Description
		{
			get { return "Comenzar fuga de prisión."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			if (Room.Id != Juego.SalaPrision) { Session.SendWhisper("Debes estar en la prision.", 1); return; }

            // The key starts at 0 on first use so the read on the next line finds it. Any value
            // above 0 means the 500 cooldown is still running.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("fuga")) { Session.GetRoleplay().MultiplesColisiones.Add("fuga", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["fuga"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["fuga"] + "/500]", 1); return; }

			if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto){ Session.SendWhisper("No puedes participar en la fuga.", 1); return; }

            // Next(0, 2) gives 0 or 1, so the plant line below is sent half of the time.
            int AyudandoPolicia = new Random().Next(0, 2);

			if (Juego.Motin && Juego.MotinPrisioneros.Contains(Session)) { Session.SendWhisper("No puedes escapar de prisión por que estas participando en un motin.", 1); return; }
			// E.g. with PoliciasFuga at 3 and two entries in EmpPolicia, the break is refused.
			if (Juego.EmpPolicia.Count < Juego.PoliciasFuga) { Session.SendWhisper("No puedes hacer una fuga mientras no hay policias laborando.", 1); return; }
			if (Juego.Fuga) { Session.SendWhisper("Ya hay un proceso de fuga actualmente.", 1); return; }
			// Each role slot is filled once: a second prisoner, or on the next line a second
			// helper, is turned away while the slot is taken.
			if (Session.GetRoleplay().Arrestado && Juego.FugaUsuario != null) { Session.SendWhisper("Algun prisionero ya esta intentando escapar de prisión.", 1); return; }
			if(!Session.GetRoleplay().Arrestado && Juego.FugaAyudante != null) { Session.SendWhisper("Ya hay alguien intentando perforar la prisión.", 1); return; }

            // The first of the pair to run the command is stored and waits; when the opposite role
            // runs it, it is stored too and the break starts.
            if (Session.GetRoleplay().Arrestado)
            {
                // The checks above leave Fuga false and FugaUsuario null here, so the branches
                // differ only in whether a helper is already waiting.
                if(!Juego.Fuga && Juego.FugaUsuario == null && Juego.FugaAyudante == null){ 
	                Juego.FugaUsuario = Session; 
	                Session.SendWhisper("Bien, ahora solo toca esperar...", 1);
	            }else if(!Juego.Fuga && Juego.FugaAyudante != null){
		            Juego.FugaUsuario = Session;
		            Session.SendWhisper("Comenzando proceso de fuga...", 1); 
		            Juego.FugaAyudante.SendWhisper("Comenzando proceso de fuga...", 1); 
		            if(AyudandoPolicia == 1) Juego.Chat(Session, "*saca algo oculto debajo de su ropa y lo planta*", 7);
		            Juego.Fuga = true;
		            // The timer belongs to the caller who completes the pair, not to the one who
		            // waited.
		            Session.GetRoleplay().AdmTiempos.CrearTiempo("fuga", 1000, false);
	            }else{
		            Session.SendWhisper("Ya esta en proceso una fuga.", 1);
	            }
            }else if(!Session.GetRoleplay().Arrestado){
                if(!Juego.Fuga && Juego.FugaAyudante == null && Juego.FugaUsuario == null){ 
	                Juego.FugaAyudante = Session; 
	                Session.SendWhisper("Bien, ahora solo toca esperar...", 1);
	            }else if(!Juego.Fuga && Juego.FugaUsuario != null) {
		            Juego.FugaAyudante = Session;
		            Session.SendWhisper("Comenzando proceso de fuga...", 1); 
		            Juego.FugaUsuario.SendWhisper("Comenzando proceso de fuga...", 1); 
		            if(AyudandoPolicia == 1) Juego.Chat(Session, "*saca algo oculto debajo de su ropa y lo planta*", 7);
		            Juego.Fuga = true;
		            Session.GetRoleplay().AdmTiempos.CrearTiempo("fuga", 1000, false);
	            }else{
		            Session.SendWhisper("Ya esta en proceso una fuga.", 1);
	            }
            }

            // Every call that gets past the early returns, including the waiting and
            // already-running cases, starts the 500 cooldown.
            Session.GetRoleplay().MultiplesColisiones["fuga"] = 500; Session.GetRoleplay().CheckingMultiCooldown = true;
		}
    }
}
