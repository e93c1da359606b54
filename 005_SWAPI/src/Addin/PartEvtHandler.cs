namespace SW_API.Addin
{
	/// <summary>
	/// Handler for the events of a part document.
	/// </summary>
	class PartEvtHandler : EvtHandler
	{
		/// <summary>
		/// Null if the wrapped document is not a PartDocument.
		/// </summary>
		public PartDocument Imp => _modDoc as PartDocument;
		public PartEvtHandler(PartDocument doc, AddIn addin) : base(doc, addin) { }

		/// <summary>
		/// Registers the same method groups that DetachEventHandlers unregisters.
		/// </summary>
		public override bool AttachEventHandlers()
		{
			Imp.registerDestroyNotifyEventHandler(this.OnDestroy);
			Imp.registerNewSelectionNotifyEventHandler(this.OnNewSelection);
			ConnectModelViews();
			return true;
		}

		public override bool DetachEventHandlers()
		{
			Imp.unregisterDestroyNotifyEventHandler(this.OnDestroy);
			Imp.unregisterNewSelectionNotifyEventHandler(this.OnNewSelection);
			DisconnectModelViews();
			// Drops this document from the add-in's open documents, so a later scan can attach a fresh handler.
			_addin.DetachModelEventHandler(_modDoc);
			return true;
		}

		public int OnDestroy(int destroyType)
		{
			DetachEventHandlers();
			return 0;
		}

		public int OnNewSelection()
		{
			return 0;
		}
	}
}
