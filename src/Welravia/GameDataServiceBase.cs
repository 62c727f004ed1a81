/*
 * Base class for the game data service. Setup subscribes eight save, load and reset commands to
 * virtual handlers that do nothing here. A subclass overrides only the handlers it needs. Each
 * command type goes to its own handler, so a LoadAllDataCommand reaches only
 * LoadAllDataCommandHandler and not the separate game or GDE load handlers.
 */
namespace Welravia
{
	using System;
	using UniRx;
	using uFrame.Kernel;

	public class GameDataServiceBase : uFrame.Kernel.SystemServiceMonoBehavior {
	
		/// <summary>
		/// base.Setup must run first. Handlers subscribed here receive each published command of
		/// their type.
		/// </summary>
		public override void Setup () {
			base.Setup ();
			this.OnEvent<ResetGameDataCommand>().Subscribe(ResetGameDataCommandHandler);
			this.OnEvent<SaveGameDataCommand>().Subscribe(SaveGameDataCommandHandler);
			this.OnEvent<ResetGDEDataCommand>().Subscribe(ResetGDEDataCommandHandler);
			this.OnEvent<LoadGameDataCommand>().Subscribe(LoadGameDataCommandHandler);
			this.OnEvent<LoadGDEDataCommand>().Subscribe(LoadGDEDataCommandHandler);
			this.OnEvent<LoadAllDataCommand>().Subscribe(LoadAllDataCommandHandler);
			this.OnEvent<ResetAllDataCommand>().Subscribe(ResetAllDataCommandHandler);
			this.OnEvent<SaveAllDataCommand>().Subscribe(SaveAllDataCommandHandler);
		}

		public virtual void ResetGameDataCommandHandler(ResetGameDataCommand data){
		}

		public virtual void SaveGameDataCommandHandler(SaveGameDataCommand data){
		}

		public virtual void ResetGDEDataCommandHandler(ResetGDEDataCommand data){
		}

		public virtual void LoadGameDataCommandHandler(LoadGameDataCommand data){
		}

		public virtual void LoadGDEDataCommandHandler(LoadGDEDataCommand data){
		}

		public virtual void LoadAllDataCommandHandler(LoadAllDataCommand data){
		}

		public virtual void ResetAllDataCommandHandler(ResetAllDataCommand data){
		}

		public virtual void SaveAllDataCommandHandler(SaveAllDataCommand data){
		}

	}
}
