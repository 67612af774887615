/*
 * Wraps the ZwCAD editor of the active drawing so callers can prompt for angles, numbers, points,
 * corners, strings, keywords and entities, select objects, and change the current view. Most
 * prompt wrappers follow one pattern: build a Ch* options object, add any keywords, pass its Model
 * to the Editor, wrap the raw result in a Ch* result, and copy its value into a ref parameter.
 * Editor, document and database are looked up from MdiActiveDocument on each call, so every method
 * acts on whichever drawing is active at that moment. A keyword typed during an on-screen
 * selection is caught by an event handler into one static field and handed out, once, by
 * GetKeyword. The zoom and view methods move world extents into eye coordinates before they set
 * the view's width, height and centre, because those view values are read in that space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using CadApiHelper.Core;
using CadApiHelper.EditorInput.Prompt;
using CadApiHelper.Entities.Edit;
using CadApiHelper.Geometry;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Internal;
using ZwSoft.ZwCAD.Runtime;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;
using Polyline = ZwSoft.ZwCAD.DatabaseServices.Polyline;

namespace CadApiHelper.EditorInput;

public static class ChEditor
{
    /// <summary>
    /// Holds keyword text typed during an on-screen selection. Pso_KeywordInput writes it, and
    /// GetKeyword reads it and resets it to empty. Because the field is static and shared by all
    /// selections, a value left unread is returned by the next GetKeyword call, even one made after
    /// a different selection.
    /// </summary>
    private static string m_keywordResult = "";

    /// <summary>
    /// Converts each point with To3dPoint in list order into a new Point3dCollection. An empty list
    /// gives an empty collection.
    /// </summary>
    private static Point3dCollection ConvertTsPointCollectionToPoint3dCollection(List<IChPoint> points)
    {
        var pt3dCol = new Point3dCollection();
        for (var n = 0; n < points.Count; n++) pt3dCol.Add(points[n].To3dPoint());

        return pt3dCol;
    }

    /// <summary>
    /// Sets the base angle options used by GetAngle: a dashed rubber-band line, the angle base, and
    /// a default of 0.0 that is switched on. GetAngle then overwrites that default with its own
    /// defaultValue.
    /// </summary>
    private static ChPromptAngleOptions GetPromptAngleOptions(string userMessage, bool allowNone, bool allowZero,
        IChPoint basePoint, bool useBasePoint)
    {
        return new ChPromptAngleOptions(userMessage)
        {
            AllowNone = allowNone,
            AllowZero = allowZero,
            BasePoint = basePoint.To3dPoint(),
            UseBasePoint = useBasePoint,
            UseAngleBase = true,
            UseDashedLine = true,
            DefaultValue = 0.0,
            UseDefaultValue = true
        };
    }

    private static ChPromptDoubleOptions GetPromptDoubleOptions(string userMessage, bool allowNegative, bool allowNone,
        bool allowZero)
    {
        return new ChPromptDoubleOptions(userMessage)
        {
            AllowNegative = allowNegative,
            AllowNone = allowNone,
            AllowZero = allowZero
        };
    }

    /// <summary>
    /// Copies the wrapped Value into result for every status, so a cancel or a keyword reply still
    /// overwrites the caller's variable. Callers must check Status on the returned wrapper before
    /// trusting result.
    /// </summary>
    private static ChPromptDoubleResult GetPromptDoubleResult(ref double result, Editor ed, PromptDoubleOptions pdo)
    {
        var dvResult = ChPromptDoubleResult.Create(ed.GetDouble(pdo));
        result = dvResult.Value;
        return dvResult;
    }

    /// <summary>
    /// Each nullable argument overrides the option default only when it is supplied. With all of
    /// them null, only the message and the dashed line, which is always on, are set.
    /// </summary>
    private static ChPromptPointOptions GetPromptPointOptions(string userMessage, IChPoint basePoint = null,
        bool? useBasePoint = null, bool? allowNone = null)
    {
        var pPo = new ChPromptPointOptions(userMessage);
        if (allowNone.HasValue) pPo.AllowNone = allowNone.Value;

        if (basePoint != null) pPo.BasePoint = basePoint.To3dPoint();

        if (useBasePoint.HasValue) pPo.UseBasePoint = useBasePoint.Value;
        pPo.UseDashedLine = true;
        return pPo;
    }

    /// <summary>
    /// Like the double helper, this replaces pointResult with a point built from Value even when
    /// the status is not OK.
    /// </summary>
    private static ChPromptPointResult GetPromptPointResult(ref IChPoint pointResult, Editor ed,
        PromptPointOptions ppo)
    {
        var getPointResult = ChPromptPointResult.Create(ed.GetPoint(ppo));
        pointResult = ChPoint.Create(getPointResult.Value);
        return getPointResult;
    }

    private static PromptStringOptions GetStringPromptOptions(string message, bool permitiEspacos)
    {
        return new PromptStringOptions(message)
        {
            AllowSpaces = permitiEspacos
        };
    }

    /// <summary>
    /// Handles KeywordInput on selection options. Each keyword typed overwrites the field, so only
    /// the latest one survives.
    /// </summary>
    private static void Pso_KeywordInput(object sender, SelectionTextInputEventArgs e)
    {
        m_keywordResult = e.Input;
    }

    #region Angle

    /// <summary>
    /// Skips empty keyword strings, so passing "" adds no keyword. A null array is also accepted
    /// and adds nothing. The prompt always offers defaultValue, and result receives the wrapped
    /// Value whatever the status.
    /// </summary>
    public static ChPromptDoubleResult GetAngle(ref double result, string userMessage, bool allowNone, bool allowZero,
        IChPoint basePoint, bool useBasePoint, double defaultValue, params string[] keywords)
    {
        var ed = GetEditor();
        var pdo = GetPromptAngleOptions(userMessage, allowNone, allowZero, basePoint, useBasePoint);
        pdo.DefaultValue = defaultValue;
        pdo.UseDefaultValue = true;
        ChPromptDoubleResult dvResult;
        if (keywords != null)
            for (var n = 0; n < keywords.Length; n++)
                if (keywords[n] != "")
                    pdo.Keywords.Add(keywords[n]);

        dvResult = new ChPromptDoubleResult(ed.GetAngle(pdo.Model));
        result = dvResult.Value;
        return dvResult;
    }

    /// <summary>
    /// Calls the full overload with no answer and zero both allowed, a default of 0.0, and no
    /// keywords (the single "" is skipped). Only OK returns true, so an empty reply (None) returns
    /// false even though result was already overwritten.
    /// </summary>
    public static bool GetAngle(ref double result, string userMessage, IChPoint basePoint, bool useBasePoint)
    {
        return GetAngle(ref result, userMessage, true, true, basePoint, useBasePoint, 0.0, "").Status ==
               ChPromptStatus.OK;
    }

    #endregion

    /// <summary>
    /// Traces the boundary around point with Z forced to 0 and island detection off, and looks only
    /// at the first traced object. polyline is assigned only when that object is a Polyline. The
    /// method returns true only when the new polyline has at least one vertex, after FixVertices
    /// has been run on it with the two fixed tolerances.
    /// </summary>
    public static bool GetBoundary(IChPoint point, ref ChPolyline polyline)
    {
        var ed = GetEditor();

        var objectCollection = ed.TraceBoundary(new Point3d(point.X, point.Y, 0.0), false);
        if (objectCollection.Count == 0) return false;

        var bp = objectCollection[0] as Polyline;

        if (bp != null)
            polyline = new ChPolyline(bp)
            {
                ObjectId = bp.ObjectId
            };
        // The traced objects are not in the database, so they are disposed once read.
        foreach (DBObject traced in objectCollection) traced.Dispose();
        // Any traced type other than Polyline returns false here and leaves polyline as the caller
        // passed it in.
        if (bp == null) return false;

        // A traced polyline with no vertices also returns false, but polyline has already been
        // replaced by then.
        if (polyline.Vertices.Count > 0)
        {
            polyline.FixVertices(0.0001, 0.0174532925);
            return true;
        }

        return false;
    }

    #region Corner

    /// <summary>
    /// Sets cornerPoint and returns true only on OK; for any other status cornerPoint keeps its old
    /// value. The dashed option draws the rubber-band rectangle from basePoint.
    /// </summary>
    public static bool GetCorner(ref IChPoint cornerPoint, string userMessage, Point3d basePoint, bool allowNone)
    {
        var ed = GetEditor();

        var prPo = new PromptCornerOptions(userMessage, basePoint)
        {
            AllowNone = allowNone,
            UseDashedLine = true
        };

        var pr = ed.GetCorner(prPo);

        if (pr.Status == PromptStatus.OK)
        {
            cornerPoint = ChPoint.Create(pr.Value);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works like the Point3d overload, except that a null basePoint returns false before any
    /// prompt is shown.
    /// </summary>
    public static bool GetCorner(ref IChPoint cornerPoint, string userMessage, IChPoint basePoint, bool allowNone)
    {
        if (basePoint == null) return false;

        var ed = GetEditor();

        var prPo = new PromptCornerOptions(userMessage, basePoint.To3dPoint())
        {
            AllowNone = allowNone,
            UseDashedLine = true
        };


        var pr = ed.GetCorner(prPo);

        if (pr.Status == PromptStatus.OK)
        {
            cornerPoint = ChPoint.Create(pr.Value);
            return true;
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Reads the active document at call time, so the result follows whichever drawing is active
    /// when it is called.
    /// </summary>
    public static Database GetDatabase()
    {
        return Application.DocumentManager.MdiActiveDocument.Database;
    }

    public static ZwSoft.ZwCAD.ApplicationServices.Document GetDocument()
    {
        return Application.DocumentManager.MdiActiveDocument;
    }

    public static DocumentCollection GetDocumentCollection()
    {
        return Application.DocumentManager;
    }

    #region Double

    /// <summary>
    /// Unlike GetAngle, this adds keywords exactly as given, with no filter for empty strings. The
    /// default is always switched on with defaultValue, and result receives Value for every status.
    /// </summary>
    public static ChPromptDoubleResult GetDouble(ref double result, string userMessage, bool allowNegative,
        bool allowNone, bool allowZero, double defaultValue, params string[] keywords)
    {
        var ed = GetEditor();
        var pdo = GetPromptDoubleOptions(userMessage, allowNegative, allowNone, allowZero);
        pdo.DefaultValue = defaultValue;
        pdo.UseDefaultValue = true;
        ChPromptDoubleResult dvResult;
        foreach (var keyword in keywords) pdo.Keywords.Add(keyword);

        dvResult = new ChPromptDoubleResult(ed.GetDouble(pdo.Model));
        result = dvResult.Value;
        return dvResult;
    }

    /// <summary>
    /// Sets no default value. The value is read through GetPromptDoubleResult, so result is written
    /// for every status.
    /// </summary>
    public static ChPromptDoubleResult GetDouble(ref double result, string userMessage, bool allowNegative,
        bool allowNone, bool allowZero, params string[] keywords)
    {
        var ed = GetEditor();
        var pdo = GetPromptDoubleOptions(userMessage, allowNegative, allowNone, allowZero);
        foreach (var keyword in keywords) pdo.Keywords.Add(keyword);

        return GetPromptDoubleResult(ref result, ed, pdo.Model);
    }

    public static ChPromptDoubleResult GetDouble(ref double result, string userMessage, bool allowNegative,
        bool allowNone, bool allowZero)
    {
        var ed = GetEditor();
        var pdo = GetPromptDoubleOptions(userMessage, allowNegative, allowNone, allowZero);

        return GetPromptDoubleResult(ref result, ed, pdo.Model);
    }


    /// <summary>
    /// Allows negative and zero values but not an empty reply. Returns true only for OK.
    /// </summary>
    public static bool GetDouble(ref double result, string userMessage)
    {
        return GetDouble(ref result, userMessage, true, false, true).Status == ChPromptStatus.OK;
    }

    public static bool GetDouble(ref double result, string userMessage, double defaultValue)
    {
        // Any status other than OK puts defaultValue in result; only a value or no answer (None)
        // returns true, so a cancel returns false.
        var status = GetDouble(ref result, userMessage, true, true, true).Status;
        if (status != ChPromptStatus.OK) result = defaultValue;

        return status == ChPromptStatus.OK || status == ChPromptStatus.None;
    }

    #endregion

    public static Editor GetEditor()
    {
        return Application.DocumentManager.MdiActiveDocument.Editor;
    }

    #region Entity

    /// <summary>
    /// Passes a throwaway origin point, so the picked location is discarded and only the id is
    /// returned.
    /// </summary>
    public static ChObjectId GetEntity(string userMessage, List<Type> allowedClasses = null, bool exactMatch = false)
    {
        IChPoint point = ChPoint.Create(0, 0, 0);

        return GetEntity(userMessage, ref point, allowedClasses, exactMatch);
    }


    /// <summary>
    /// With a non-empty allowedClasses, picks of any other class are rejected with the message;
    /// exactMatch set to true also rejects derived classes. Any status other than OK returns
    /// ObjectId.Null and leaves point unchanged. On OK, point is replaced with the picked location.
    /// </summary>
    public static ChObjectId GetEntity(string userMessage, ref IChPoint point, List<Type> allowedClasses = null,
        bool exactMatch = false)
    {
        var ed = GetEditor();

        var peo = new PromptEntityOptions(userMessage);

        if (allowedClasses != null && allowedClasses.Count > 0)
        {
            peo.SetRejectMessage("\nItem invalido");

            foreach (var type in allowedClasses) peo.AddAllowedClass(type, exactMatch);
        }

        var per = ed.GetEntity(peo);

        if (per.Status != PromptStatus.OK) return ObjectId.Null;

        point = per.PickedPoint.ToPoint();

        return per.ObjectId;
    }

    #endregion

    #region Integer

    /// <summary>
    /// A null defaultValue leaves the prompt without a default. Keywords are added without
    /// filtering, and result is written for every status through
    /// GetIntegerReturnPromptIntegerResult.
    /// </summary>
    public static ChPromptIntegerResult GetInteger(ref int result, string userMessage, bool allowNegative,
        bool allowNone, bool allowZero, int? defaultValue = null, params string[] keywords)
    {
        var ed = GetEditor();
        var pio = GetPromptIntegerOptions(userMessage, allowNegative, allowNone, allowZero);
        if (defaultValue != null)
        {
            pio.DefaultValue = defaultValue.Value;
            pio.UseDefaultValue = true;
        }

        foreach (var keyword in keywords) pio.Keywords.Add(keyword);

        return GetIntegerReturnPromptIntegerResult(ref result, ed, pio.Model);
    }

    /// <summary>
    /// Allows negative and zero values, rejects an empty reply, and offers no keywords. Returns
    /// true only for OK.
    /// </summary>
    public static bool GetInteger(ref int result, string userMessage, int? defaultValue = null)
    {
        return GetInteger(ref result, userMessage, true, false, true, defaultValue).Status == ChPromptStatus.OK;
    }

    /// <summary>
    /// Can be used with options from GetPromptIntegerOptions. result receives Value whatever the
    /// status.
    /// </summary>
    public static ChPromptIntegerResult GetIntegerReturnPromptIntegerResult(ref int result, Editor editor,
        PromptIntegerOptions promptIntegerOptions)
    {
        var dvResult = ChPromptIntegerResult.Create(editor.GetInteger(promptIntegerOptions));
        result = dvResult.Value;
        return dvResult;
    }
    #endregion

    /// <summary>
    /// Returns the keyword caught during the last selection and clears the field. A second call
    /// therefore returns "" until another keyword is typed.
    /// </summary>
    public static string GetKeyword()
    {
        var keyword = m_keywordResult;
        m_keywordResult = "";
        return keyword;
    }

    #region Get Keywords

    /// <summary>
    /// keywork receives StringResult for every status, but only OK returns true.
    /// </summary>
    public static bool GetKeywords(ref string keywork, string message, string[] keywords)
    {
        var pr = GetEditor().GetKeywords(message, keywords);
        keywork = pr.StringResult;

        return pr.Status == PromptStatus.OK;
    }

    public static ChPromptResult GetKeywords(ChPromptKeywordOptions promptKeywordOptions)
    {
        return ChPromptResult.Create(GetEditor().GetKeywords(promptKeywordOptions.Model));
    }

    #endregion

    /// <summary>
    /// Runs two point prompts in a row. The same options object is reused with the first point as
    /// its base, so the second prompt draws a dashed line from that point. If either prompt ends in
    /// anything other than OK, including an empty reply (AllowNone is false), the method returns
    /// null.
    /// </summary>
    public static IChLineSegment GetLineSegment(string userMessageFirstPoint, string userMessageSecondPoint)
    {
        var ed = GetEditor();
        var point1 = new Point3d();
        var pPo = new PromptPointOptions(userMessageFirstPoint)
        {
            AllowNone = false,
            UseDashedLine = true
        };


        var prPtr = ed.GetPoint(pPo);

        if (prPtr.Status != PromptStatus.OK) return null;

        point1 = prPtr.Value;

        pPo.BasePoint = point1;
        pPo.UseBasePoint = true;
        pPo.Message = userMessageSecondPoint;


        prPtr = ed.GetPoint(pPo);

        if (prPtr.Status != PromptStatus.OK) return null;

        return ChLineSegment.Create(point1.ToPoint(), prPtr.Value.ToPoint());
    }

    #region Point

    /// <summary>
    /// Returns true only on OK; a keyword or an empty reply returns false. result is still
    /// overwritten through GetPromptPointResult.
    /// </summary>
    public static bool GetPoint(ref IChPoint result, string userMessage, IChPoint basePoint = null,
        bool? useBasePoint = null, bool? allowNone = null, bool allowArbitraryInput = false)
    {
        return GetPointReturnPromptPointResult(ref result, userMessage, basePoint, useBasePoint, allowNone,
            allowArbitraryInput).Status == ChPromptStatus.OK;
    }

    /// <summary>
    /// Returns true for either a picked point or a keyword, and writes only the ref that matches.
    /// Any other status returns false and leaves both refs untouched. An empty defaultKeyword sets
    /// no default keyword.
    /// </summary>
    public static bool GetPointKeyWord(string userMessage, string defaultKeyword, ref string keywordResult,
        ref IChPoint pointResult, params string[] keywords)
    {
        var ed = GetEditor();

        var pPo = new ChPromptPointOptions(userMessage);
        ChPromptPointResult pPr;
        foreach (var keyword in keywords) pPo.Keywords.Add(keyword);

        if (defaultKeyword != "") pPo.Keywords.Default = defaultKeyword;

        pPr = new ChPromptPointResult(ed.GetPoint(pPo.Model));

        switch (pPr.Status)
        {
            case ChPromptStatus.Keyword:
                keywordResult = pPr.StringResult;
                break;
            case ChPromptStatus.OK:
                pointResult = pPr.Value.ToPoint();
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Writes pointResult only on OK, unlike GetPromptPointResult, which writes it for every
    /// status.
    /// </summary>
    public static ChPromptPointResult GetPointKeyWord(ref IChPoint pointResult, ChPromptPointOptions pointOptions)
    {
        var ed = GetEditor();

        var pointResultGetPoint = ed.GetPoint(pointOptions.Model);
        if (pointResultGetPoint.Status == PromptStatus.OK) pointResult = pointResultGetPoint.Value.ToPoint();

        return new ChPromptPointResult(pointResultGetPoint);
    }

    /// <summary>
    /// Skips empty keyword strings. When the caller passes no keywords, params gives an empty array
    /// and the loop adds nothing.
    /// </summary>
    public static ChPromptPointResult GetPointReturnPromptPointResult(ref IChPoint result, string userMessage,
        IChPoint basePoint = null, bool? useBasePoint = null, bool? allowNone = null, bool allowArbitraryInput = false,
        params string[] keywords)
    {
        var ed = GetEditor();
        var pPo = GetPromptPointOptions(userMessage, basePoint, useBasePoint, allowNone);
        pPo.AllowArbitraryInput = allowArbitraryInput;
        for (var n = 0; n < keywords.Length; n++)
            if (keywords[n] != "")
                pPo.Keywords.Add(keywords[n]);

        return GetPromptPointResult(ref result, ed, pPo.Model);
    }

    #endregion

    /// <summary>
    /// Public so that callers can build integer options themselves and pass their Model to
    /// GetIntegerReturnPromptIntegerResult.
    /// </summary>
    public static ChPromptIntegerOptions GetPromptIntegerOptions(string userMessage, bool allowNegative, bool allowNone,
        bool allowZero)
    {
        return new ChPromptIntegerOptions(userMessage)
        {
            AllowNegative = allowNegative,
            AllowNone = allowNone,
            AllowZero = allowZero
        };
    }

    #region String

    /// <summary>
    /// A null defaultValue means no default, and null keywords are skipped. result receives
    /// StringResult for every status through GetStringReturnPromptResult.
    /// </summary>
    public static ChPromptResult GetString(ref string result, string userMessage, bool allowSpaces = false,
        string defaultValue = null, params string[] keywords)
    {
        var ed = GetEditor();
        var pso = GetStringPromptOptions(userMessage, allowSpaces);
        if (defaultValue != null)
        {
            pso.DefaultValue = defaultValue;
            pso.UseDefaultValue = true;
        }

        if (keywords != null)
            foreach (var keyword in keywords)
                pso.Keywords.Add(keyword);

        return GetStringReturnPromptResult(ref result, ed, pso);
    }

    public static ChPromptResult GetStringReturnPromptResult(ref string result, Editor editor,
        PromptStringOptions promptStringOptions)
    {
        var dvResult = ChPromptResult.Create(editor.GetString(promptStringOptions));
        result = dvResult.StringResult;
        return dvResult;
    }
    #endregion


    #region Selection

    /// <summary>
    /// Selects every object in the drawing with no filter, by delegating with a null filter.
    /// </summary>
    public static ChObjectIdCollection SelectAll()
    {
        return SelectAll(null);
    }

    /// <summary>
    /// Returns an empty collection for any status other than OK. That includes a filter that
    /// matches nothing.
    /// </summary>
    public static ChObjectIdCollection SelectAll(ChSelectionFilterCollection filter)
    {
        var ed = GetEditor();
        var selection = filter == null ? ed.SelectAll() : ed.SelectAll(filter.GetSelectionFilter());

        if (selection.Status != PromptStatus.OK) return new ObjectIdCollection();

        return new ObjectIdCollection(selection.Value.GetObjectIds());
    }

    /// <summary>
    /// Selects objects that lie inside the polygon through points or cross it. Returns an empty
    /// collection for any status other than OK.
    /// </summary>
    public static ChObjectIdCollection SelectCrossPolygon(ChPointCollection points,
        ChSelectionFilterCollection filter = null)
    {
        var ed = GetEditor();
        var selection = filter == null
            ? ed.SelectCrossingPolygon(points.GetPoint3dCollection())
            : ed.SelectCrossingPolygon(points.GetPoint3dCollection(), filter.GetSelectionFilter());

        if (selection.Status != PromptStatus.OK) return new ChObjectIdCollection();

        return new ChObjectIdCollection(selection.Value.GetObjectIds());
    }

    /// <summary>
    /// Selects objects inside the rectangle spanned by the two corners, or crossing it. Returns an
    /// empty collection for any status other than OK.
    /// </summary>
    public static ChObjectIdCollection SelectCrossWindow(IChPoint point1, IChPoint point2,
        ChSelectionFilterCollection filter = null)
    {
        var ed = GetEditor();
        var selection = filter == null
            ? ed.SelectCrossingWindow(point1.To3dPoint(), point2.To3dPoint())
            : ed.SelectCrossingWindow(point1.To3dPoint(), point2.To3dPoint(), filter.GetSelectionFilter());

        if (selection.Status != PromptStatus.OK) return new ChObjectIdCollection();

        return new ChObjectIdCollection(selection.Value.GetObjectIds());
    }

    /// <summary>
    /// Selects objects crossed by the open line through points, taken in order. Returns an empty
    /// collection for any status other than OK.
    /// </summary>
    public static ChObjectIdCollection SelectFence(ChPointCollection points,
        ChSelectionFilterCollection filter = null)
    {
        var ed = GetEditor();
        var selection = filter == null
            ? ed.SelectFence(points.GetPoint3dCollection())
            : ed.SelectFence(points.GetPoint3dCollection(), filter.GetSelectionFilter());

        if (selection.Status != PromptStatus.OK) return new ChObjectIdCollection();

        return new ChObjectIdCollection(selection.Value.GetObjectIds());
    }

    /// <summary>
    /// Returns only the first id from the last-object selection. Returns ObjectId.Null when the
    /// status is not OK or the set is empty.
    /// </summary>
    public static ChObjectId SelectLast()
    {
        var ed = GetEditor();
        var selection = ed.SelectLast();

        if (selection.Status == PromptStatus.OK && selection.Value.Count > 0)
            return selection.Value.GetObjectIds()[0];

        return ObjectId.Null;
    }

    /// <summary>
    /// Shows the prompt with no keywords and no default keyword. Any status other than OK gives an
    /// empty collection.
    /// </summary>
    public static ChObjectIdCollection SelectOnScreen(string userMessage,
        ChSelectionFilterCollection filter = null)
    {
        var selection = SelectOnScreen(userMessage, filter, null, "");

        if (selection.Status != ChPromptStatus.OK) return new ChObjectIdCollection();

        return new ChObjectIdCollection(selection.Value.GetObjectIds());
    }

    /// <summary>
    /// Subscribes Pso_KeywordInput, so a keyword typed here lands in the shared field. This
    /// overload does not copy it into the result, so the caller must read it with GetKeyword.
    /// defaultkeyword is used only when keywords is not null and defaultkeyword is not "".
    /// </summary>
    public static ChPromptSelectionResult SelectOnScreen(string userMessage, ChSelectionFilterCollection filter,
        List<string> keywords, string defaultkeyword)
    {
        var pso = new PromptSelectionOptions
        {
            MessageForAdding = userMessage
        };

        pso.KeywordInput += Pso_KeywordInput;

        var ed = GetEditor();
        ChPromptSelectionResult selection;


        if (keywords != null)
        {
            foreach (var keyword in keywords) pso.Keywords.Add(keyword);

            if (defaultkeyword != "") pso.Keywords.Default = defaultkeyword;
        }

        selection = filter == null
            ? ChPromptSelectionResult.Create(ed.GetSelection(pso))
            : ChPromptSelectionResult.Create(ed.GetSelection(pso, filter.GetSelectionFilter()));

        return selection;
    }

    /// <summary>
    /// Follows the same flow with options the caller has built. When the status is Keyword, the
    /// caught text is moved into KeywordResult through GetKeyword, which also clears the shared
    /// field.
    /// </summary>
    public static ChPromptSelectionResult SelectOnScreen(ChPromptSelectionOptions selectionOptions,
        ChSelectionFilterCollection filter)
    {
        selectionOptions.Model.KeywordInput += Pso_KeywordInput;

        var ed = GetEditor();

        var selection = filter == null
            ? ChPromptSelectionResult.Create(ed.GetSelection(selectionOptions.Model))
            : ChPromptSelectionResult.Create(ed.GetSelection(selectionOptions.Model, filter.GetSelectionFilter()));

        if (selection.Status == ChPromptStatus.Keyword) selection.KeywordResult = GetKeyword();

        return selection;
    }

    /// <summary>
    /// Selects only objects that lie fully inside the polygon through points. Returns an empty
    /// collection for any status other than OK.
    /// </summary>
    public static ChObjectIdCollection SelectPolygon(ChPointCollection points,
        ChSelectionFilterCollection filter = null)
    {
        var ed = GetEditor();
        var selection = filter == null
            ? ed.SelectWindowPolygon(points.GetPoint3dCollection())
            : ed.SelectWindowPolygon(points.GetPoint3dCollection(), filter.GetSelectionFilter());

        if (selection.Status != PromptStatus.OK) return new ChObjectIdCollection();

        return new ChObjectIdCollection(selection.Value.GetObjectIds());
    }

    /// <summary>
    /// Selects only objects that lie fully inside the rectangle spanned by the two corners. Returns
    /// an empty collection for any status other than OK.
    /// </summary>
    public static ChObjectIdCollection SelectWindow(IChPoint point1, IChPoint point2,
        ChSelectionFilterCollection filter = null)
    {
        var ed = GetEditor();
        var selection = filter == null
            ? ed.SelectWindow(point1.To3dPoint(), point2.To3dPoint())
            : ed.SelectWindow(point1.To3dPoint(), point2.To3dPoint(), filter.GetSelectionFilter());

        if (selection.Status != PromptStatus.OK) return new ChObjectIdCollection();

        return new ChObjectIdCollection(selection.Value.GetObjectIds());
    }

    #endregion

    /// <summary>
    /// Queues command on the active document as typed input: it activates the document, does not
    /// wrap up an inactive document, and does not echo. The command runs after the current one
    /// returns control.
    /// </summary>
    public static void SendCommad(string command)
    {
        GetDocument().SendStringToExecute(command, true, false, false);
    }

    public static void SetFocusCadApp()
    {
        Utils.SetFocusToDwgView();
    }

    public static DialogResult ShowModalDialog(Form formToShow)
    {
        return Application.ShowModalDialog(formToShow);
    }

    public static bool? ShowModalWindow(Window formToShow)
    {
        return Application.ShowModalWindow(formToShow);
    }

    public static void ShowModelessDialog(Form formToShow)
    {
        Application.ShowModelessDialog(formToShow);
    }

    public static void ShowModelessWindow(Window formToShow)
    {
        Application.ShowModelessWindow(formToShow);
    }

    /// <summary>
    /// Adds "\n" after the message, so each call ends its own line.
    /// </summary>
    public static void WriteMessage(string message)
    {
        GetEditor().WriteMessage(message + "\n");
    }


    #region zoom

    /// <summary>
    /// Sets only the centre, height and width on a new view record before it becomes the current
    /// view. For example, point (5,5) with height 10 and width 20 shows the area from (-5,0) to
    /// (15,10) in view coordinates.
    /// </summary>
    public static void Zoom(IChPoint point, double height, double width)
    {
        var ed = GetEditor();
        var view = new ViewTableRecord();
        view.CenterPoint = point.To2dPoint();
        view.Height = height;
        view.Width = width;
        ed.SetCurrentView(view);
    }

    /// <summary>
    /// Sizes the view to the object's bounds plus a 10% margin. For example, bounds (0,0) to
    /// (100,50) give centre (50,25), width 110 and height 55; with scale 2 these become 220 and
    /// 110, so a larger scale shows more of the drawing around the object.
    /// </summary>
    public static void Zoom(ChObjectId objectId, double scale = 1)
    {
        IChPoint center = null;
        double height =0;
        double width =0;
        using (var entity = new ChEditEntity(objectId, false))
        {
            // Returns without changing the view when the id opens to no object.
            if (entity.DbObject == null) return;
            var bounds = entity.DbObject.Bounds;
            // If the object has no bounds, center stays null and there is no view to zoom to.
            if (bounds != null)
            {
                center = ChPoint.Create(bounds.Value.MinPoint);
                center = center.Mid(bounds.Value.MaxPoint.ToPoint());

                height = (bounds.Value.MaxPoint.Y - bounds.Value.MinPoint.Y) * 1.1;
                width = (bounds.Value.MaxPoint.X - bounds.Value.MinPoint.X) * 1.1;
            }
        }

        if (scale != 1)
        {
            height *= scale;
            width *= scale;
        }

        // Skips the zoom when the object had no bounds, even though scale has already been applied
        // to the zero sizes.
        if (center == null) return;
        Zoom(center, height, width);
    }

    /// <summary>
    /// Refreshes the drawing extents first. When CVPORT is 1 (paper space) it zooms to the
    /// paper-space extents Pextmin/Pextmax; otherwise it zooms to the model-space extents.
    /// </summary>
    public static void ZoomExtents()
    {
        var db = GetEditor().Document.Database;
        db.UpdateExt(false);
        Zoom((short)Application.GetSystemVariable("cvport") == 1
            ? new Extents3d(db.Pextmin, db.Pextmax)
            : new Extents3d(db.Extmin, db.Extmax));
    }

    /// <summary>
    /// Uses a temporary Line between the two points only to get a box whose extents span both
    /// corners. The line is disposed and never added to the database.
    /// </summary>
    public static void ZoomWindow(IChPoint p1, IChPoint p2)
    {
        using Line line = new(p1.To3dPoint(), p2.To3dPoint());

        Zoom(line.GeometricExtents);
    }

    /// <summary>
    /// Moves center into eye coordinates because the view's CenterPoint is read there. Dividing by
    /// scale means scale 2 halves the width and height, a 2x zoom in, and a scale of 0 gives
    /// infinite sizes.
    /// </summary>
    public static void ZoomCenter(IChPoint center, double scale = 1)
    {
        var ed = GetEditor();

        using var view = ed.GetCurrentView();
        center = center.To3dPoint().TransformBy(view.WorldToEye()).ToPoint();


        view.Height /= scale;
        view.Width /= scale;
        view.CenterPoint = new Point2d(center.X, center.Y);
        ed.SetCurrentView(view);
    }

    /// <summary>
    /// Joins the geometric extents of every id whose class derives from Entity inside one read
    /// transaction. It then enlarges the box along its diagonal before zooming.
    /// </summary>
    public static void ZoomObjects(IEnumerable<ChObjectId> ids, double scale = 1)
    {
        var ed = GetEditor();


        using (var tr = ed.Document.TransactionManager.StartTransaction())
        {
            // Non-entity ids are filtered out. If no entity ids remain, Aggregate receives an
            // empty sequence and throws InvalidOperationException.
            var ext = ids.Where(id => id.ObjectId.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(Entity))))
                .Select(id => ((Entity)tr.GetObject(id, OpenMode.ForRead)).GeometricExtents)
                .Aggregate((e1, e2) =>
                {
                    e1.AddExtents(e2);
                    return e1;
                });

            var p1 = ext.MaxPoint.ToPoint();
            var p2 = ext.MinPoint.ToPoint();

            // Calculates the shift distance as the diagonal length times scale. Each corner is
            // then moved by that distance along the diagonal, p1 and p2 in opposite directions,
            // and the box is reset from the two moved points.
            var distance = p1.Distance(p2) * scale;

            var a1 = p1.AngleFromXAxis(p2);
            var a2 = p2.AngleFromXAxis(p1);


            p1 = p1.PolarPoint(a2, distance);
            p2 = p2.PolarPoint(a1, distance);

            ext.Set(p1.To3dPoint(), p2.To3dPoint());

            Zoom(ext);
            tr.Commit();
        }
    }

    /// <summary>
    /// Moves the extents, which are a struct copy, into eye coordinates, then uses the transformed
    /// box's size and centre for the view. For example, (0,0)-(10,4) in a plan view gives width 10,
    /// height 4 and centre (5,2).
    /// </summary>
    public static void Zoom(Extents3d ext)
    {
        var ed = GetEditor();
        using var view = ed.GetCurrentView();
        ext.TransformBy(view.WorldToEye());

        view.Width = ext.MaxPoint.X - ext.MinPoint.X;
        view.Height = ext.MaxPoint.Y - ext.MinPoint.Y;
        view.CenterPoint =
            new Point2d((ext.MaxPoint.X + ext.MinPoint.X) / 2.0, (ext.MaxPoint.Y + ext.MinPoint.Y) / 2.0);

        ed.SetCurrentView(view);
    }

    /// <summary>
    /// Divides the current width and height by scale, so 2 zooms in by half and 0.5 zooms out
    /// twice. scale must be nonzero.
    /// </summary>
    public static void ZoomScale(double scale)
    {
        var ed = GetEditor();
        using var view = ed.GetCurrentView();
        view.Width /= scale;
        view.Height /= scale;
        ed.SetCurrentView(view);
    }

    /// <summary>
    /// Inverts EyeToWorld, so world points become view-space points for the given view record.
    /// </summary>
    public static Matrix3d WorldToEye(this ViewTableRecord view)
    {
        return view.EyeToWorld().Inverse();
    }

    /// <summary>
    /// Builds the matrix in three steps: first the plane of the view direction is placed in world
    /// space, then it is shifted to the view target, then it is rotated by the negated twist around
    /// the direction through the target. Throws ArgumentNullException for a null view.
    /// </summary>
    public static Matrix3d EyeToWorld(this ViewTableRecord view)
    {
        if (view == null) throw new ArgumentNullException(nameof(view));

        var disp = Matrix3d.Displacement(view.Target - Point3d.Origin);
        var plane = Matrix3d.PlaneToWorld(view.ViewDirection);
        var rotation = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target);
        return rotation * disp * plane;
    }

    #endregion

    #region View List

    /// <summary>
    /// Compares the current view direction, using IsEqualTo with its default tolerance, against
    /// fixed axis and diagonal vectors. Any other direction returns Unknown. The mapping matches
    /// the vectors that SetView uses.
    /// </summary>
    public static ViewDirection GetCurrentView()
    {
        var ed = GetEditor();
        using var view = ed.GetCurrentView();
        var vect = view.ViewDirection;
        if (vect.IsEqualTo(new Vector3d(0, 0, 1)))
            return ViewDirection.Top;
        if (vect.IsEqualTo(new Vector3d(0, 0, -1)))
            return ViewDirection.Bottom;
        if (vect.IsEqualTo(new Vector3d(1, 0, 0)))
            return ViewDirection.Right;
        if (vect.IsEqualTo(new Vector3d(-1, 0, 0)))
            return ViewDirection.Left;
        if (vect.IsEqualTo(new Vector3d(0, 1, 0)))
            return ViewDirection.Back;
        if (vect.IsEqualTo(new Vector3d(0, -1, 0)))
            return ViewDirection.Front;
        if (vect.IsEqualTo(new Vector3d(1, 1, 1)))
            return ViewDirection.NeIso;
        if (vect.IsEqualTo(new Vector3d(-1, 1, 1)))
            return ViewDirection.NwIso;
        if (vect.IsEqualTo(new Vector3d(-1, -1, 1)))
            return ViewDirection.SwIso;

        if (vect.IsEqualTo(new Vector3d(1, -1, 1)))
            return ViewDirection.SeIso;

        return ViewDirection.Unknown;
    }

    /// <summary>
    /// Chooses the direction vector for vDir, recalculates the drawing extents, moves them into the
    /// new eye space, and fits the view to them with a 20% margin. The view record is set back
    /// through the editor inside a committed transaction.
    /// </summary>
    public static void SetView(ViewDirection vDir)
    {
        var cadDoc = GetDocument();
        var database = cadDoc.Database;
        var editor = cadDoc.Editor;

        var viewDir = new Vector3d();
        switch (vDir)
        {
            case ViewDirection.Top:
                viewDir = Vector3d.ZAxis;
                break;
            case ViewDirection.Bottom:
            {
                viewDir = Vector3d.ZAxis.Negate();
                break;
            }
            case ViewDirection.Front:
            {
                viewDir = Vector3d.YAxis.Negate();
                break;
            }
            case ViewDirection.Back:
                viewDir = Vector3d.YAxis;
                break;
            case ViewDirection.Left:
            {
                viewDir = Vector3d.XAxis.Negate();
                break;
            }
            case ViewDirection.Right:
                viewDir = Vector3d.XAxis;
                break;
            case ViewDirection.SeIso:
                viewDir = new Vector3d(1, -1, 1);
                break;
            case ViewDirection.SwIso:
                viewDir = new Vector3d(-1, -1, 1);
                break;
            case ViewDirection.NeIso:
                viewDir = new Vector3d(1, 1, 1);
                break;
            case ViewDirection.NwIso:
                viewDir = new Vector3d(-1, 1, 1);
                break;
        }

        // Refreshes the extents before EXTMIN and EXTMAX are read, so the fit uses the drawing's
        // current contents.
        database.UpdateExt(true);

        var ptMin = (Point3d)Application.GetSystemVariable("EXTMIN");
        var ptMax = (Point3d)Application.GetSystemVariable("EXTMAX");
        var ext = new Extents3d(ptMin, ptMax);

        using (var trans = database.TransactionManager.StartTransaction())
        {
            using (var view = editor.GetCurrentView())
            {
                // Builds the same composition as EyeToWorld, but from the new viewDir and the
                // current target and twist. This is needed because the view record still holds the
                // old direction at this point. Inverting it gives the world-to-view matrix.
                var ucsMatrix = Matrix3d.PlaneToWorld(viewDir);
                var m1 = ucsMatrix.PreMultiplyBy(Matrix3d.Displacement(view.Target - Point3d.Origin));
                var m2 = m1.PreMultiplyBy(Matrix3d.Rotation(-view.ViewTwist, viewDir, view.Target));
                var matWCS2DCS = m2.Inverse();

                ext.TransformBy(matWCS2DCS);
                view.ViewDirection = viewDir;

                // Adds a 20% margin around the extents. For example, transformed extents 50 wide
                // and 30 high give a view 60 wide and 36 high, centred on the middle of the box.
                view.Width = (ext.MaxPoint.X - ext.MinPoint.X) * 1.2;
                view.Height = (ext.MaxPoint.Y - ext.MinPoint.Y) * 1.2;

                var center = new Point2d((ext.MaxPoint.X + ext.MinPoint.X) / 2.0,
                    (ext.MaxPoint.Y + ext.MinPoint.Y) / 2.0);

                view.CenterPoint = center;

                editor.SetCurrentView(view);
                trans.Commit();
            }
        }
    }

    #endregion
}
