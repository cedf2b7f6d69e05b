using System;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using static Brivelin.CyMath.Util;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Collections;
using Brivelin.CyUtil.XML;
using Brivelin.CyAEC.Elements.OpeningConstruction;


#pragma warning disable                               // Vorsicht!

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	#region Klasse "ParameterProperties"

	/// <summary>
	/// Die Klasse "ParameterProperties" wird genutzt, um die Eigenschaften <see cref="BaseObject"/>-Objekten und deren Dialogen
	/// zu übergeben.
	/// </summary>
	[Serializable]
	public class ParameterProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		#region Variablen

		/// <summary>
		/// Always a private clone, so dialog edits never reach the caller's Parameter until they
		/// are copied back on apply.
		/// </summary>
		private readonly Parameter parameter;

		#endregion

		#region Konstruktoren/Destruktoren

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="ParameterProperties"/>.
		/// </summary>
		public ParameterProperties(Parameter parameter)
			: base(typeof(ParameterObject), ParameterSubType(parameter))
		{
			// Cloned so that this properties object owns its own Parameter; the dialog edits this
			// copy, not the one passed in.
			this.parameter = (Parameter)parameter.Clone();
		}

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="ParameterProperties"/>.
		/// </summary>
		internal ParameterProperties(Construction construction, int subType)
			: base(typeof(ParameterObject), subType)
		{
			// subType selects the kind of dimension to create, and uses the same numbering as
			// ParameterSubType: 0 and 1 are raster dimensions, 2 is a frame dimension.
			switch (subType)
			{
				case 0:
					this.parameter = new ParameterRaster(construction, ResourceHelper.GetString("strParameter"), 0, 0, 0, 1, -1, -1, 1.0, 0.5);
					break;
				case 1:
					this.parameter = new ParameterRaster(construction, ResourceHelper.GetString("strParameter"), 0, 2, 0, 0, 0, 2, 2.0, 0.5);
					break;
				case 2:
					this.parameter = new ParameterFrame(construction, ResourceHelper.GetString("strParameter"), 0, 0, 0, 0, -1, -1, 1.0, 0.5);
					break;
				default:
					// Only subtypes 0 to 2 are defined; any other value is rejected before a
					// parameter is created.
					throw new BaseArgumentOutOfRangeException("subType");
			}
		}

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="ParameterProperties"/>.
		/// </summary>
		public ParameterProperties(ParameterProperties source)
			: base(source)
		{
			// Checked here, but the base constructor has already received source by this point.
			if (source == null)
			{
				throw new BaseArgumentNullException("source", "Trying to initialize a 'ParameterProperties' object using a null reference.");
			}

			// A deep copy again, so that two properties objects never share one Parameter.
			this.parameter = (Parameter)source.parameter.Clone();
		}

		/// <summary>
		/// Deserialisierungskonstruktor der Klasse "ParameterProperties".
		/// </summary>
		protected ParameterProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The concrete type name is read first, because GetValue needs the runtime type to
			// restore the derived Parameter class.
			string parameterType = info.GetString("parameterType");

			// If the type cannot be resolved or restored, the error is logged and the parameter
			// stays null instead of aborting the whole deserialization.
			try
			{
				// The name comes from GetSmartTypeDescription in GetObjectData, so both places
				// must keep producing and accepting the same format.
				Type type = Type.GetType(parameterType);
				this.parameter = (Parameter)info.GetValue("parameter", type);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Deserialization constructor.", ex, LoggingType.Error);
				// Callers must allow for a null Parameter after a failed load;
				// ParameterObject.Insert2DRep, for example, then draws nothing.
				this.parameter = null;
			}
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Enthält den Kopie des Wertetyps <see cref="Parameter"/>.
		/// </summary>
		public Parameter Parameter
		{
			// Returns the working copy itself, not a new clone, so changes through this reference
			// change what the dialog shows.
			get { return this.parameter; }
		}

		#endregion

		#region ICyDialogData Members

		/// <summary>
		/// Kopiert die Eigenschaften des <see cref="ICyDialogData"/>-Objekts in das
		/// <i>destination</i>-Objekt.
		/// </summary>
		/// <param name="destination">Das Zielobjekt.</param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null)
			{
				throw new BaseArgumentNullException("destination");
			}

			// Copying onto itself is skipped, because it would copy the parameter's values onto
			// themselves.
			if (destination == this)
			{
				return; // Eine Kopie des eigenen Objekts ist nicht erwünscht!
			}

			ParameterProperties destinationObj = destination as ParameterProperties;

			// Only another ParameterProperties can receive the values; any other dialog data type
			// raises an exception.
			if (destinationObj == null)
			{
				throw new BaseArgumentException("Parameter 'destination' is not of type 'ParameterProperties'!");
			}

			// Kopiermethoden.

			this.parameter.CopyValuesTo(destinationObj.parameter);
		}

		#endregion

		#region ICyDialogPageProvider Members

		/// <summary>
		/// Fügt dem <see cref="CyDialogPageProviderEventArgs"/>-Objekt Dialogseiten hinzu. Muss von der Klasse, die diese
		/// Schnittstelle implementiert, bereitgestellt werden, wenn ein den Eigenschaften entsprechendes Dialogobjekt
		/// erzeugt wird.
		/// </summary>
		/// <param name="args">
		/// <see cref="CyDialogPageProviderEventArgs"/> enthält <see cref="CyDialogPageProviderEventArgs.PageNodes"/>,
		/// eine Auflistung für alle Dialogseiten in der Eigenschafts-Dialogbox.
		/// </param>
		/// <returns><b>true</b> bei Erfolg und <b>false</b> im Fehlerfall.</returns>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// A null argument only reports failure, unlike CopyValuesTo, which throws.
			if (args == null)
			{
				return false;
			}

			// Individuelle Dialoge, die falls nötig Bilder enthalten, erzeugen!

			ParameterPropertiesPage dialog = new ParameterPropertiesPage();
			dialog.ListImage = ResourceHelper.LoadBitmap("imgParameter32");
			dialog.TreeImage = ResourceHelper.LoadBitmap("imgParameter16");

			// The page is bound to this object, so its edits go into this.parameter.
			dialog.SetDataReference(this);

			// Nested under a parent node when there is one; otherwise the page is added at the top
			// level of the container.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(dialog);
			}
			else
			{
				args.PageContainer.PageNodes.Add(dialog);
			}

			return true;
		}

		#endregion

		#region ICyDialogDefaultsProvider Members

		/// <summary>
		/// Liest die Vorgabewerte der Klasse <see cref="ParameterObject"/> aus der Anwendungskonfiguration.
		/// </summary>
		/// <param name="eventArgs">Referenz auf die Konfiguration des entsprechenden Dialogs.</param>
		/// <returns>
		/// <b>true</b>, wenn die Methode erfolgreich ausgeführt werden konnte,
		/// <b>false</b>, wenn der Kontext ungültig ist.
		/// </returns>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			// eventArgs itself is not checked; only a missing category is reported as false.
			CyConfigCategory configCategory = eventArgs.ConfigCategory;

			if (configCategory == null)
			{
				return false;
			}

			CyConfigOption configValue;

			// A missing option, or one with no value, leaves the current value unchanged, so
			// defaults only override what the configuration actually holds.
			configValue = configCategory.Options["name"];

			if (configValue != null && configValue.Value != null)
			{
				// The casts expect the types WriteDefaults stores (string, double); a value of any
				// other type throws here.
				this.parameter.Name = (string)configValue.Value;
			}

			configValue = configCategory.Options["length"];

			if (configValue != null && configValue.Value != null)
			{
				this.parameter.Length = (double)configValue.Value;
			}

			configValue = configCategory.Options["distance"];

			if (configValue != null && configValue.Value != null)
			{
				this.parameter.Distance = (double)configValue.Value;
			}

			return true;
		}

		/// <summary>
		/// Schreibt die zur Klasse <see cref="ParameterObject"/> gehörenden Daten in die Anwendungskonfiguration.
		/// </summary>
		/// <param name="eventArgs">Referenz auf die Konfiguration des entsprechenden Dialogs.</param>
		/// <returns>
		/// <b>true</b>, wenn die Methode erfolgreich ausgeführt werden konnte,
		/// <b>false</b>, wenn der Kontext ungültig ist oder die
		/// Konfigurationsdaten nicht persistiert werden konnten.
		/// </returns>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory configCategory = eventArgs.ConfigCategory;

			if (configCategory == null)
			{
				return false;
			}

			CyConfigOption configValue;

			// The options are requested with the second argument true; a null result is still
			// skipped, so an option that cannot be obtained is just not written.
			configValue = configCategory.Options["name", true];

			if (configValue != null)
			{
				configValue.Value = this.parameter.Name;
			}

			configValue = configCategory.Options["length", true];

			if (configValue != null)
			{
				configValue.Value = this.parameter.Length;
			}

			configValue = configCategory.Options["distance", true];

			if (configValue != null)
			{
				configValue.Value = this.parameter.Distance;
			}

			// The result depends on the persist step, so false can also mean that the values were
			// set but not saved.
			return configCategory.Configuration.PersistChanges();
		}


		#endregion

		#region ICloneable Members

		/// <summary>
		/// Stellt die Methode bereit, die vom Interface <see cref="ICloneable"/> vorgegeben wird. Sie dient dazu,
		/// Kopien von Objekten der Klasse <see cref="ParameterProperties"/> zu erzeugen.
		/// </summary>
		public override object Clone()
		{
			// Goes through the copy constructor, so the clone has its own Parameter.
			return new ParameterProperties(this);
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Überschreibt <see cref="ISerializable.GetObjectData"/>, um die Klasse "ParameterProperties" um den
		/// Beschreibungstext des Parametertyps zu ergänzen, den die Klasse "ParameterProperties" beschreibt.
		/// </summary>
		/// <param name="info">
		/// Der <see cref="SerializationInfo"/>-Container, der bei Serialisierung genutzt wird, um die benötigten
		/// Daten und Metadaten zu speichern.
		/// </param>
		/// <param name="context">
		/// Die Informationen über den Kontext der Serialisierung. Die Serialisierung kann sich über das gesamte zu
		/// serialisierende Objekt erstrecken, deshalb steht auch das Context-Objekt zur Verfügung.
		/// </param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// The type description is written next to the value so the deserialization constructor
			// can restore the exact derived class.
			info.AddValue("parameterType", Brivelin.CyUtil.Serialization.Util.GetSmartTypeDescription(this.parameter.GetType()));
			info.AddValue("parameter", this.parameter);
		}

		#endregion

		#region Statische Methoden

		/// <summary>
		/// Diese statische Hilfsmethode ermittelt den Untertyp des aktuellen <see cref="Objects.ParameterObject"/>, so wie es der
		/// Konstruktor der Klasse "ParameterProperties" erfordert.
		/// </summary>
		/// <returns>Der zur Klasse "ParameterProperties" gehörende Untertyp (bestimmt durch <see cref="Parameter"/>).</returns>
		private static int ParameterSubType(Parameter parameter)
		{
			// Mapping: a raster dimension without Node2 gives 0 (horizontal or vertical), with
			// Node2 gives 1 (parallel), a frame dimension gives 2, anything else falls back to 0.
			ParameterRaster rasterParameter = parameter as ParameterRaster;

			if (rasterParameter != null)
			{
				// Node2 is what marks the parallel case; a parallel raster dimension must keep it
				// set or it will be classified as subtype 0.
				if (rasterParameter.Node2 == null)
				{
					return 0; // "horizontal" oder "vertikal"
				}

				return 1; // "parallel"

			}

			ParameterFrame frameParameter = parameter as ParameterFrame;

			if (frameParameter != null)
			{
				return 2; // Rahmenmaß
			}

			// Unknown Parameter types are treated as subtype 0, so IsRasterParameter also reports
			// true for them.
			return 0; // Horizontal (Standard)
		}
		#endregion

	}

	#endregion

	#region Klasse "FrameObject"

	/// <summary>
	/// Die Klasse "FrameObject" ist abgeleitet von der Klasse "ConstructionObject" und aus dieser
	/// Ableitung wiederum kommen die Methoden, um eine Bauteillage der aktuellen Ansicht hinzuzufügen.
	/// </summary>
	[Serializable]
	public class FrameObject : ConstructionObject
	{
		#region Konstruktoren/Destruktoren

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="FrameObject"/>.
		/// </summary>
		public FrameObject(Document doc, Frame frame)
			: base(doc)
		{
			// All objects in this file except RasterObject use the frame priority; RasterObject
			// uses its own raster priority.
			drawingPriority = BViewConstruction.frameDrawingPriority;

			// Position u. Koordinaten speichern.

			this.frame = frame;

			// The properties hold a clone of the frame; this.frame keeps the live reference that
			// OnAppliedData writes back to.
			FrameProperties frameProps = new FrameProperties(frame);
			this.objectProps.Add(frameProps);
		}


		/// <summary>
		/// Der Kopierkonstruktor der Klasse <see cref="FrameObject"/>.
		/// </summary>
		/// <param name="source">Das zu duplizierende Objekt.</param>
		public FrameObject(FrameObject source)
			: base(source)
		{
			// The reference is shared, not copied, so the copy and the source write their applied
			// values into the same Frame.
			this.frame = source.frame;
		}

		/// <summary>
		/// Deserialisierungskonstruktor der Klasse "FrameObject".
		/// </summary>
		protected FrameObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// After loading, the object has no live frame reference, so applying dialog values
			// changes only the copy in the properties.
			this.frame = null;
		}
		#endregion

		#region public Methoden

		/// <summary>
		/// Gibt true zurück, wenn das Objekt von der an <i>modifications</i> übergebenen Änderung
		/// betroffen ist, d. h. von der entsprechenden Objektklasse geändert bzw. verschoben werden kann.
		/// </summary>
		/// <param name="modifications">
		/// Eine Gruppe von <see cref="Modifications"/>-Enumerationskonstanten, die einen Bereich von
		/// Änderungsmöglichkeiten beschreiben.
		/// </param>
		/// <returns>
		/// Ein wahrer Wert, wenn das Objekt von den an den Parameter übergebenen Änderung betroffen ist,
		/// andernfalls ein falscher Wert.
		/// </returns>
		public override bool IsMutableBy(Modifications modifications)
		{
			// A frame object is never reported as changeable by any kind of modification.
			return false;
		}

		#endregion

		#region Überschriebene Methoden (BaseObject)

		/// <summary>
		/// Wird aufgerufen, sobald die Eigenschaften in der Dialogbox übernommen wurden.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// The configured copy (Frame) is written back into the live reference before the base
			// class is notified, so the base already sees the updated frame.
			if (this.frame != null)
			{
				this.frame.CopyValuesFrom(Frame);
			}

			base.OnAppliedData(eventArgs);
		}

		#endregion

		#region Überschriebene Methoden (ConstructionObject)

		/// <summary>
		/// Erstellt ein 2D-Abbild des Objekts.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// The configured copy is drawn, not the live reference, so the view shows what was
			// last applied in the dialog.
			Frame info = Frame;

			// Shape is not checked for null here, unlike in GetPoly2D.
			if (info == null || info.Shape.IsEmpty)
			{
				return;
			}

			// The outlines are taken in the XY plane and each is inserted as a filled polygon
			// using the shared dark grey solid fill.
			Poly3List pointList = info.CreateSolidOutlines(PlaneType.XY);

			if (pointList != null)
			{
				foreach (Poly3 polygon in pointList)
				{
					viewMan.InsertPoly3(this, polygon, lineProperties, hatchFillProps, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.HasPosition);
				}
			}
		}

		/// <summary>
		/// Erstellt ein 3D-Abbild des Objekts.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		/// <summary>
		/// Gibt eine <see cref="Brivelin.CyMath.Geo2D.Poly2"/> zurück.
		/// </summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			// Only the attached graphics view gets the frame contour; every other view gets the
			// base class outline.
			if (viewMan is ViewManGraphics)	// Angefügte Grafik
			{
				Frame info = Frame;

				if (info != null && info.Shape != null && !info.Shape.IsEmpty)
				{
					return new Poly2(info.Shape.Contour);
				}
			}

			return base.GetPoly2D(viewMan);
		}


		#endregion

		#region ICloneable Members

		/// <summary>
		/// Ableitung aus ICloneable wird genutzt, um Kopien von "FrameObject" zu erstellen.
		/// Die Implementierung wird von <see cref="BaseObject"/> und <see cref="ConstructionObject"/> vorgegeben.
		/// </summary>
		public override object Clone()
		{
			// Clone gets a new identity through a fresh Guid, so it counts as a separate object in
			// the document.
			return new FrameObject(this) { objectGuid = Guid.NewGuid() };
		}

		/// <summary>
		/// Hilfsmethode bzw. Verlängerung für Legacy-Code. Erzeugt eine "Undo"-Kopie.
		/// Da 'FrameObject' als ein statisches Bezeichnungen-Objekt angesehen wird (im Gegensatz
		/// zu einer Feldlinie, deren Bedeutung als Schraffurbegrenzung in das "Undo"-Objekt übernommen wird,
		/// um entsprechende Änderungen anzuzeigen) und undo-Operationen als nicht-generisch für derartige
		/// aktiven Linien angesehen werden, entspricht die "Undo"-Kopie dem normalen, aktiven Objekt.
		/// </summary>
		public override object CloneUndo()
		{
			// The undo copy keeps the same Guid so that it can stand in for the same object when
			// undo is applied.
			return new FrameObject(this);
		}

		#endregion

		/// <summary>
		/// Der Name der Objektklasse.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			if (nameCase == TypeNameCase.Undefined)
			{
				return ResourceHelper.GetString("strFrameObject");
			}
			else
			{
				return base.GetTypeName(nameCase);
			}
		}

		#region Eigenschaften

		/// <summary>
		/// Enthält die Referenz auf den Wertetyp <see cref="Frame"/>.
		/// </summary>
		public Frame FrameReference
		{
			// This is the live object; Frame, in contrast, is the configured copy inside the
			// properties.
			get { return this.frame; }
			set { this.frame = value; }
		}

		/// <summary>
		/// Enthält die Referenz zu der aktuell konfigurierten Kopie des Wertetyps <see cref="Frame"/>.
		/// </summary>
		public Frame Frame
		{
			get
			{
				// Returns null when there is no FrameProperties entry, for example after it has
				// been removed from objectProps.
				FrameProperties props = this.objectProps.GetTypedObject(typeof(FrameProperties)) as FrameProperties;

				if (props != null)
				{
					return props.Frame;
				}

				return null;
			}
		}

		#endregion

		#region Variablen

		private Frame frame;

		// Darstellungsoptionen.

		private static readonly LineProperties lineProperties = new LineProperties();
		/// <summary>
		/// Static and shared by all frame objects, so a change to it affects every frame drawn.
		/// </summary>
		private static readonly HatchFillProperties hatchFillProps = new HatchFillProperties(FillStyle.Solid, System.Drawing.Color.DimGray);

		#endregion

	}

	#endregion

	#region Klasse "ElementObject"

	/// <summary>
	/// Die Klasse "ElementObject" ist abgeleitet von der Klasse "ConstructionObject" und aus dieser
	/// Ableitung wiederum kommen die Methoden, um ein Element hinzuzufügen.
	/// </summary>
	[Serializable]
	public class ElementObject : ConstructionObject
	{
		#region Konstruktoren/Destruktoren

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="ElementObject"/>.
		/// </summary>
		public ElementObject(Document doc, ElementBase element)
			: base(doc)
		{
			drawingPriority = BViewConstruction.frameDrawingPriority;

			// Position u. Koordinaten speichern.

			this.element = element;

			// The properties clone or wrap the element; this.element stays the live reference that
			// applied values are written back to.
			ElementProperties elementProps = new ElementProperties(element);
			this.objectProps.Add(elementProps);
		}

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="ElementObject"/>.
		/// </summary>
		internal ElementObject(Document doc, ElementProperties properties)
			: base(doc)
		{
			// Created from properties alone, so there is no live element; dialog changes stay in
			// the properties copy.
			drawingPriority = BViewConstruction.frameDrawingPriority;

			// Position u. Koordinaten speichern.

			this.element = null;

			// The properties are cloned so that this object never shares them with the caller.
			this.objectProps.Add((ElementProperties)properties.Clone());
		}


		/// <summary>
		/// Der Kopierkonstruktor der Klasse <see cref="ElementObject"/>.
		/// </summary>
		/// <param name="source">Das zu duplizierende Objekt.</param>
		public ElementObject(ElementObject source)
			: base(source)
		{
			// The element reference is shared with the source, not duplicated.
			this.element = source.element;
		}

		/// <summary>
		/// Deserialisierungskonstruktor der Klasse "ElementObject".
		/// </summary>
		protected ElementObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.element = null;
		}
		#endregion

		#region public Methoden

		/// <summary>
		/// Gibt true zurück, wenn das Objekt von der an <i>modifications</i> übergebenen Änderung
		/// betroffen ist, d. h. von der entsprechenden Objektklasse geändert bzw. verschoben werden kann.
		/// </summary>
		/// <param name="modifications">
		/// Eine Gruppe von <see cref="Modifications"/>-Enumerationskonstanten, die einen Bereich von
		/// Änderungsmöglichkeiten beschreiben.
		/// </param>
		/// <returns>
		/// Ein wahrer Wert, wenn das Objekt von den an den Parameter übergebenen Änderung betroffen ist,
		/// andernfalls ein falscher Wert.
		/// </returns>
		public override bool IsMutableBy(Modifications modifications)
		{
			// Only external modifications count; any set that contains External is enough.
			if (FlagSet.AnyFlagsSet(modifications, Modifications.External))
			{
				return true;
			}

			return false;
		}

		#endregion

		#region Überschriebene Methoden (BaseObject)

		/// <summary>
		/// Wird aufgerufen, sobald die Eigenschaften in der Dialogbox übernommen wurden.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			if (this.element != null)
			{
				this.element.CopyValuesFrom(Element);
			}

			base.OnAppliedData(eventArgs);
		}

		#endregion

		#region Überschriebene Methoden (ConstructionObject)

		/// <summary>
		/// Erstellt ein 2D-Abbild des Objekts.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Elements that are not yet computed have no valid outline and are skipped.
			ElementBase element = Element;

			if (element == null || !element.IsComputed)
			{
				return;
			}

			// The outline is requested with argument 0, the same as in GetPoly2D, so the drawn
			// shape and the graphics outline match.
			Poly2 outline = element.CreateOutlinePoly2(0);

			// Unlike FrameObject, the polygon is inserted without HasPosition.
			viewMan.InsertPoly2(this, outline, lineProperties, hatchFillProps, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible);
		}

		/// <summary>
		/// Erstellt ein 3D-Abbild des Objekts.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		/// <summary>
		/// Gibt eine <see cref="Brivelin.CyMath.Geo2D.Poly2"/> zurück.
		/// </summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			ElementBase element = Element;

			if (viewMan is ViewManGraphics && element != null && element.IsComputed)
			{
				return element.CreateOutlinePoly2(0);
			}

			return base.GetPoly2D(viewMan);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Ableitung aus ICloneable wird genutzt, um Kopien von "ElementObject" zu erstellen.
		/// Die Implementierung wird von <see cref="BaseObject"/> und <see cref="ConstructionObject"/> vorgegeben.
		/// </summary>
		public override object Clone()
		{
			// A new Guid makes the clone an independent object; CloneUndo below keeps the Guid.
			return new ElementObject(this) { objectGuid = Guid.NewGuid() };
		}

		/// <summary>
		/// Hilfsmethode bzw. Verlängerung für Legacy-Code. Erzeugt eine "Undo"-Kopie.
		/// Da 'ElementObject' als ein statisches Bezeichnungen-Objekt angesehen wird (im Gegensatz
		/// zu einer Feldlinie, deren Bedeutung als Schraffurbegrenzung in das "Undo"-Objekt übernommen wird,
		/// um entsprechende Änderungen anzuzeigen) und undo-Operationen als nicht-generisch für derartige
		/// aktiven Linien angesehen werden, entspricht die "Undo"-Kopie dem normalen, aktiven Objekt.
		/// </summary>
		public override object CloneUndo()
		{
			return new ElementObject(this);
		}

		#endregion

		/// <summary>
		/// Der Name der Objektklasse.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			if (nameCase == TypeNameCase.Undefined)
			{
				// The type name comes from the element's properties, so different element kinds
				// show different names; without properties the base name is used.
				ElementProperties info = this.objectProps.GetTypedObject(typeof(ElementProperties)) as ElementProperties;

				if (info != null)
				{
					return info.ElementTypeName;
				}
			}

			return base.GetTypeName(nameCase);
		}

		#region Eigenschaften

		/// <summary>
		/// Enthält die Referenz auf den Wertetyp <see cref="Element"/>, der zur
		/// <see cref="CyAEC.Elements.OpeningConstruction.ElementBase"/>-Hierarchie gehört.
		/// </summary>
		public ElementBase ElementReference
		{
			get { return this.element; }
			set { this.element = value; }
		}

		/// <summary>
		/// Enthält die Referenz zu der aktuell konfigurierten Kopie des Wertetyps <see cref="Element"/>.
		/// </summary>
		public ElementBase Element
		{
			get
			{
				ElementProperties info = this.objectProps.GetTypedObject(typeof(ElementProperties)) as ElementProperties;

				if (info != null)
				{
					return info.Element;
				}

				return null;
			}
		}

		#endregion

		#region Variablen

		private ElementBase element;

		// Darstellungsoptionen.

		private static readonly LineProperties lineProperties = new LineProperties();
		private static readonly HatchFillProperties hatchFillProps = new HatchFillProperties(FillStyle.Solid, System.Drawing.Color.DimGray);

		#endregion

	}

	#endregion

	#region Klasse "ParameterObject"

	/// <summary>
	/// Die Klasse "ParameterObject" ist abgeleitet von der Klasse "ConstructionObject" und aus dieser
	/// Ableitung wiederum kommen die Methoden, um Maße hinzufügen.
	/// </summary>
	[Serializable]
	public class ParameterObject : ConstructionObject
	{
		#region Konstanten

		/// <summary>
		/// World units: each tick runs 0.05 along the line and 0.02 to each side of it.
		/// </summary>
		private const double tickHalf = 0.05;
		private const double tickOuter = 0.02;

		#endregion

		#region Konstruktoren/Destruktoren

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="ParameterObject"/>.
		/// </summary>
		public ParameterObject(Document doc, Parameter parameter)
			: base(doc)
		{
			// Position u. Koordinaten speichern.

			this.parameter = parameter;

			// The properties get their own clone; this.parameter remains the live reference.
			ParameterProperties parameterProps = new ParameterProperties(parameter);
			this.objectProps.Add(parameterProps);
		}

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="ParameterObject"/>.
		/// </summary>
		internal ParameterObject(Document doc, ParameterProperties properties)
			: base(doc)
		{
			// Only this constructor sets drawingPriority; the public constructor leaves the base
			// class value.
			drawingPriority = BViewConstruction.frameDrawingPriority;

			// Position u. Koordinaten speichern.

			this.parameter = null;

			this.objectProps.Add((ParameterProperties)properties.Clone());
		}


		/// <summary>
		/// Der Kopierkonstruktor der Klasse <see cref="ParameterObject"/>.
		/// </summary>
		/// <param name="source">Das zu duplizierende Objekt.</param>
		public ParameterObject(ParameterObject source)
			: base(source)
		{
			this.parameter = source.parameter;
		}

		/// <summary>
		/// Deserialisierungskonstruktor der Klasse "ParameterObject".
		/// </summary>
		protected ParameterObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.parameter = null;
		}
		#endregion

		#region public Methoden

		/// <summary>
		/// Gibt true zurück, wenn das Objekt von der an <i>modifications</i> übergebenen Änderung
		/// betroffen ist, d. h. von der entsprechenden Objektklasse geändert bzw. verschoben werden kann.
		/// </summary>
		/// <param name="modifications">
		/// Eine Gruppe von <see cref="Modifications"/>-Enumerationskonstanten, die einen Bereich von
		/// Änderungsmöglichkeiten beschreiben.
		/// </param>
		/// <returns>
		/// Ein wahrer Wert, wenn das Objekt von den an den Parameter übergebenen Änderung betroffen ist,
		/// andernfalls ein falscher Wert.
		/// </returns>
		public override bool IsMutableBy(Modifications modifications)
		{
			if (FlagSet.AnyFlagsSet(modifications, Modifications.External))
			{
				return true;
			}

			return false;
		}

		#endregion

		#region Überschriebene Methoden (BaseObject)

		/// <summary>
		/// Wird aufgerufen, sobald die Eigenschaften in der Dialogbox übernommen wurden.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// Writes the dialog copy back into the live parameter; after deserialization or
			// construction from properties there is none, and nothing is written back.
			if (this.parameter != null)
			{
				this.parameter.CopyValuesFrom(Parameter);
			}

			base.OnAppliedData(eventArgs);
		}

		#endregion

		#region Überschriebene Methoden (ConstructionObject)

		/// <summary>
		/// Erstellt ein 2D-Abbild des Objekts.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			Parameter parameter = Parameter;

			if (parameter == null)
			{
				return;
			}

			// The units are read at index 1 of the application unit list; without a unit there,
			// plain ToString formatting is used.
			Unit unit = Application.Settings.Unit.Units[1];

			if (unit != null)
			{
				// textLabel is static and shared, so its text is overwritten on every draw;
				// drawing must finish using it before the next object sets it.
				textLabel.Text = unit.FormatValue(parameter.Length, false);
			}
			else
			{
				textLabel.Text = parameter.Length.ToString();
			}

			double fontMinWidth = 0;
			double fontMinHeight = 0;

			// The label's world size is measured first, because the background box below is sized
			// from fontMinWidth and fontMinHeight.
			textLabel.UpdateWorldDimensions(viewMan[0].View, ref fontMinHeight, ref fontMinWidth);

			Line2 distLine = parameter.CreateBaseLine();
			// The base line is moved parallel by Distance onto itself; the dimension line is then
			// drawn at that offset.
			distLine.CreateParallel(parameter.Distance, distLine);
			viewMan.InsertLineSegment(this, distLine.p1, distLine.p2, lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible);

			// Ticks are drawn only for horizontal and vertical dimensions; other directions get a
			// line with no ticks.
			if (parameter.IsHorizontal)
			{
				// Each tick is turned to point toward the inside of the line: if p1 lies left of
				// p2, p1 gets angle 0 and p2 gets PI; otherwise the two are swapped.
				bool rightDir = distLine.p1.x < distLine.p2.x;
				InsertTick(viewMan, distLine.p1, (rightDir ? 0 : Math.PI));
				InsertTick(viewMan, distLine.p2, (rightDir ? Math.PI : 0));
			}
			else if (parameter.IsVertical)
			{
				// Same rule on the y axis: angles PI/2 and 3PI/2 make the two ticks point toward
				// each other.
				bool rightDir = distLine.p1.y < distLine.p2.y;
				InsertTick(viewMan, distLine.p1, (rightDir ? (Math.PI / 2) : 3 * (Math.PI / 2)));
				InsertTick(viewMan, distLine.p2, (rightDir ? 3 * (Math.PI / 2) : (Math.PI / 2)));
			}

			// Parameter 0.5 places the label at the midpoint of the dimension line.
			Vector2 position = distLine.CreateCollinearPointEx(0.5);
			// A closed rectangle the size of the text, centered on the midpoint, is filled with
			// the default fill so that the line does not run through the label. Example: text 0.3
			// wide and 0.06 high at (1,2) gives x from 0.85 to 1.15 and y from 1.97 to 2.03.
			Poly2 textBackground = new Poly2();
			textBackground.Closed = true;
			textBackground.AddPoint(new Vector2(position.x - 0.5 * fontMinWidth, position.y - 0.5 * fontMinHeight));
			textBackground.AddPoint(new Vector2(position.x - 0.5 * fontMinWidth, position.y + 0.5 * fontMinHeight));
			textBackground.AddPoint(new Vector2(position.x + 0.5 * fontMinWidth, position.y + 0.5 * fontMinHeight));
			textBackground.AddPoint(new Vector2(position.x + 0.5 * fontMinWidth, position.y - 0.5 * fontMinHeight));
			// The background is inserted before the text so that the text is drawn on top of it.
			viewMan.InsertPoly2(this, textBackground, LineProperties.Empty, HatchFillProperties.Default, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible);
			viewMan.InsertText(this, new Vector3(position), textLabel, fontMinHeight, fontMinWidth, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible);
		}


		/// <summary>
		/// Erstellt ein 3D-Abbild des Objekts.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		/// <summary>
		/// Gibt eine <see cref="Brivelin.CyMath.Geo2D.Poly2"/> zurück.
		/// </summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			Parameter parameter = Parameter;

			if (viewMan is ViewManGraphics && parameter != null) // Angefügte Grafik-Komponente
			{
				// The graphics view gets the parameter's bounding box, not the drawn line and
				// ticks.
				return parameter.GetBBox().CreatePolygon();
			}

			return base.GetPoly2D(viewMan);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Interface <see cref="ICloneable"/> wird genutzt, um Kopien von "ParameterObject" zu erstellen.
		/// Die Implementierung wird von <see cref="ConstructionObject"/> vorgeschrieben.
		/// </summary>
		public override object Clone()
		{
			// New Guid for a real copy; CloneUndo keeps the original identity.
			return new ParameterObject(this) { objectGuid = Guid.NewGuid() };
		}

		/// <summary>
		/// Hilfsmethode bzw. Verlängerung für Legacy-Code. Erzeugt eine "Undo"-Kopie.
		/// Da 'ParameterObject' als ein statisches Bezeichnungen-Objekt angesehen wird (im Gegensatz
		/// zu einer Feldlinie, deren Bedeutung als Schraffurbegrenzung in das "Undo"-Objekt übernommen wird,
		/// um entsprechende Änderungen anzuzeigen) und undo-Operationen als nicht-generisch für derartige
		/// aktiven Linien angesehen werden, entspricht die "Undo"-Kopie dem normalen, aktiven Objekt.
		/// </summary>
		public override object CloneUndo()
		{
			return new ParameterObject(this);
		}

		#endregion

		/// <summary>
		/// Der Name der Objektklasse.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			if (nameCase == TypeNameCase.Undefined)
			{
				return ResourceHelper.GetString("strParameterObject");
			}
			else
			{
				return base.GetTypeName(nameCase);
			}
		}

		#region Eigenschaften

		/// <summary>
		/// Enthält die Referenz auf Wertetyp <see cref="Parameter"/>.
		/// </summary>
		public Parameter ParameterReference
		{
			get { return this.parameter; }
			set { this.parameter = value; }
		}

		/// <summary>
		/// Enthält die Referenz zu der aktuell konfigurierten Kopie des Wertetyps <see cref="Parameter"/>.
		/// </summary>
		public Parameter Parameter
		{
			get
			{
				ParameterProperties props = this.objectProps.GetTypedObject(typeof(ParameterProperties)) as ParameterProperties;

				if (props != null)
				{
					return props.Parameter;
				}

				return null;
			}
		}

		/// <summary>
		/// Enthält <b>true</b>, wenn das jeweilige Maß-Objekt den Untertyp 0 (horizontales oder vertikales
		/// <see cref="CyAEC.Elements.OpeningConstruction.ParameterRaster"/>-Maß) besitzt.
		/// </summary>
		public bool IsRasterParameter
		{
			get
			{
				ParameterProperties props = this.objectProps.GetTypedObject(typeof(ParameterProperties)) as ParameterProperties;

				// True only for subtype 0, so parallel raster dimensions (subtype 1) do not count.
				return props != null && props.BaseObjectSubType == 0;
			}
		}

		#endregion

		#region private Methoden

		/// <summary>
		/// Fügt eine Maßmarkierung hinzu.
		/// </summary>
		private void InsertTick(ViewMan2D viewMan, Vector2 position, double radian)
		{
			// Built at the origin with angle 0: a crossbar from (0,0.02) to (0,-0.02) and two
			// strokes from the tip to (0.05,±0.02), which gives an arrowhead that opens toward +x.
			Vector2 tickDir = new Vector2(0, tickOuter);
			Vector2 tickDirInvert = new Vector2(0, -tickOuter);
			Vector2 tickDir2 = new Vector2(tickHalf, tickOuter);
			Vector2 tickDir2Invert = new Vector2(tickHalf, -tickOuter);

			// Rotated before being translated, so the rotation is about the tip and the tick stays
			// at position.
			tickDir.Rotate(radian);
			tickDirInvert.Rotate(radian);
			tickDir2.Rotate(radian);
			tickDir2Invert.Rotate(radian);
			tickDir.Translate(position);
			tickDirInvert.Translate(position);
			tickDir2.Translate(position);
			tickDir2Invert.Translate(position);

			// Crossbar through the tip, 0.04 long, perpendicular to the line at angle 0.
			viewMan.InsertLineSegment(this, tickDir, tickDirInvert, lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible);
			// The two strokes both start at the tip itself; only the outer points were
			// transformed.
			viewMan.InsertLineSegment(this, position, tickDir2, lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible);
			viewMan.InsertLineSegment(this, position, tickDir2Invert, lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible);
		}

		/// <summary>
		/// Initialisiert die Textkomponente der Maßlinie (Instanz).
		/// </summary>
		private static TextProperties CreateTextLabel()
		{
			// WorldHeight 0.06 with Scaled set makes the label size depend on the world, not on
			// the screen.
			TextProperties text = new TextProperties(typeof(ParameterObject), 0)
			{
				TextData =
				{
					FamilyName = System.Drawing.FontFamily.GenericSansSerif.Name,
					HAlign = HAlignment.Center,
					VAlign = VAlignment.Center,
					Scaled = true,
					WorldHeight = 0.06
				}
			};

			// The font object must be created once the text data is set, because the data is fixed
			// by then.
			text.CreateFontObject();

			return text;
		}

		#endregion

		#region Variablen

		private Parameter parameter;

		// Darstellungsoptionen.

		private static readonly LineProperties lineProperties = new LineProperties();

		/// <summary>
		/// Created once for the type and shared by every ParameterObject instance.
		/// </summary>
		private static readonly TextProperties textLabel = CreateTextLabel();


		#endregion

	}

	#endregion

	#region Klasse "RasterObject"

	/// <summary>
	/// Die Klasse "RasterObject" ist abgeleitet von der Klasse "ConstructionObject" und aus dieser
	/// Ableitung wiederum kommen die Methoden, um Rasterlinien einzufügen.
	/// </summary>
	[Serializable]
	public class RasterObject : ConstructionObject
	{
		#region Konstanten

		/// <summary>
		/// Each raster line extends 0.2 beyond the raster on both ends; GetPoly2D uses the same
		/// margin.
		/// </summary>
		private const double rasterOvershoot = 0.2;

		#endregion

		#region Konstruktoren/Destruktoren

		/// <summary>
		/// Der Konstruktor der Klasse <see cref="RasterObject"/>.
		/// </summary>
		public RasterObject(Document doc, Raster raster)
			: base(doc)
		{
			drawingPriority = BViewConstruction.rasterDrawingPriority;

			// Position u. Koordinaten speichern.

			this.raster = raster;

			RasterProperties rasterProps = new RasterProperties(raster);
			this.objectProps.Add(rasterProps);
		}

		/// <summary>
		/// Der Kopierkonstruktor der Klasse <see cref="RasterObject"/>.
		/// </summary>
		/// <param name="source">Das zu duplizierende Objekt.</param>
		public RasterObject(RasterObject source)
			: base(source)
		{
			this.raster = source.raster;
		}

		/// <summary>
		/// Deserialisierungskonstruktor der Klasse "RasterObject".
		/// </summary>
		protected RasterObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.raster = null;
		}

		#endregion

		#region public Methoden

		/// <summary>
		/// Gibt true zurück, wenn das Objekt von der an <i>modifications</i> übergebenen Änderung
		/// betroffen ist, d. h. von der entsprechenden Objektklasse geändert bzw. verschoben werden kann.
		/// </summary>
		/// <param name="modifications">
		/// Eine Gruppe von <see cref="Modifications"/>-Enumerationskonstanten, die einen Bereich von
		/// Änderungsmöglichkeiten beschreiben.
		/// </param>
		/// <returns>
		/// Ein wahrer Wert, wenn das Objekt von den an den Parameter übergebenen Änderung betroffen ist,
		/// andernfalls ein falscher Wert.
		/// </returns>
		public override bool IsMutableBy(Modifications modifications)
		{
			return false;
		}

		#endregion

		#region Überschriebene Methoden (BaseObject)

		/// <summary>
		/// Wird aufgerufen, sobald die Eigenschaften in der Dialogbox übernommen wurden.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			if (this.raster != null)
			{
				this.raster.CopyValuesFrom(Raster);
			}

			base.OnAppliedData(eventArgs);
		}

		#endregion

		#region Überschriebene Methoden (ConstructionObject)

		/// <summary>
		/// Erstellt ein 2D-Abbild des Objekts.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			Raster raster = Raster;

			if (raster == null)
			{
				return;
			}

			// Lines lie at the running sum of the field widths, starting at 0. Example: FieldsX
			// {1.0, 1.5} gives vertical lines at x = 0, 1.0 and 2.5.
			double x = 0;

			// The line at 0 is always drawn, so with empty FieldsX only this single line appears.
			viewMan.InsertLineSegment(this, new Vector2(x, -rasterOvershoot), new Vector2(x, raster.Height + rasterOvershoot), lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.HasPosition);

			foreach (double width in raster.FieldsX)
			{
				x += width;

				// Every vertical line runs from -0.2 to Height + 0.2, whatever the field widths
				// add up to.
				viewMan.InsertLineSegment(this, new Vector2(x, -rasterOvershoot), new Vector2(x, raster.Height + rasterOvershoot), lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.HasPosition);
			}

			double y = 0;

			// Horizontal lines follow the same rule with FieldsY, starting at y = 0 and extending
			// from -0.2 to Width + 0.2.
			viewMan.InsertLineSegment(this, new Vector2(-rasterOvershoot, y), new Vector2(raster.Width + rasterOvershoot, y), lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.HasPosition);

			foreach (double height in raster.FieldsY)
			{
				y += height;
				viewMan.InsertLineSegment(this, new Vector2(-rasterOvershoot, y), new Vector2(raster.Width + rasterOvershoot, y), lineProperties, V2DObjectBehaviorFlags.InView | V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.HasPosition);
			}
		}

		/// <summary>
		/// Erstellt ein 3D-Abbild des Objekts.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		/// <summary>
		/// Gibt eine <see cref="Brivelin.CyMath.Geo2D.Poly2"/> zurück.
		/// </summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			Raster raster = Raster;

			if (viewMan is ViewManGraphics && raster != null)	// Angefügte Grafik
			{
				// The box is the raster plus the 0.2 overshoot on every side. Example: 3 by 2
				// gives (-0.2,-0.2) to (3.2,2.2).
				return new BBox2(new Vector2(-rasterOvershoot, -rasterOvershoot), new Vector2(raster.Width + rasterOvershoot, raster.Height + rasterOvershoot)).CreatePolygon();
			}

			return base.GetPoly2D(viewMan);
		}



		#endregion

		#region ICloneable Members

		/// <summary>
		/// Interface <see cref="ICloneable"/> wird genutzt, um Kopien von "RasterObject" zu erstellen.
		/// Die Implementierung wird von <see cref="ConstructionObject"/> vorgeschrieben.
		/// </summary>
		public override object Clone()
		{
			// A new Guid for the clone; the undo copy below keeps the Guid.
			return new RasterObject(this) { objectGuid = Guid.NewGuid() };
		}

		/// <summary>
		/// Hilfsmethode bzw. Verlängerung für Legacy-Code. Erzeugt eine "Undo"-Kopie.
		/// Da 'RasterObject' als ein statisches Bezeichnungen-Objekt angesehen wird (im Gegensatz
		/// zu einer Feldlinie, deren Bedeutung als Schraffurbegrenzung in das "Undo"-Objekt übernommen wird,
		/// um entsprechende Änderungen anzuzeigen) und undo-Operationen als nicht-generisch für derartige
		/// aktiven Linien angesehen werden, entspricht die "Undo"-Kopie dem normalen, aktiven Objekt.
		/// </summary>
		public override object CloneUndo()
		{
			return new RasterObject(this);
		}

		#endregion

		/// <summary>
		/// Der Name der Objektklasse.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			if (nameCase == TypeNameCase.Undefined)
			{
				return ResourceHelper.GetString("strRasterObject");
			}
			else
			{
				return base.GetTypeName(nameCase);
			}
		}

		#region Eigenschaften

		/// <summary>
		/// Enthält die Referenz auf den Wertetyp <see cref="Raster"/>.
		/// </summary>
		public Raster RasterReference
		{
			get { return this.raster; }
			set { this.raster = value; }
		}

		/// <summary>
		/// Enthält die Referenz zu der aktuell konfigurierten Kopie des Wertetyps <see cref="Raster"/>.
		/// </summary>
		public Raster Raster
		{
			get
			{
				RasterProperties props = this.objectProps.GetTypedObject(typeof(RasterProperties)) as RasterProperties;

				if (props != null)
				{
					return props.Raster;
				}

				return null;
			}
		}

		#endregion

		#region Variablen

		private Raster raster;

		// Darstellungs-Optionen.

		private static LineProperties CreateLineProperties()
		{
			// Thin light blue dashed lines, created once and shared by all raster objects.
			return new LineProperties(LineStyle.Line, 0.01f, System.Drawing.Color.LightBlue) { PenStyle = PenStyle.Dash };
		}

		private static readonly LineProperties lineProperties = CreateLineProperties();

		#endregion

	}

	#endregion
}

#pragma warning restore
