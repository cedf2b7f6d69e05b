namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>Tells of a dormer that moves; the handler hands back what it found.</summary>
	public delegate void DormerObjectEventHandler(object sender, out DormerObjectEventArgs e);
}
