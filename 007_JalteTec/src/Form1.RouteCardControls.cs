/*
 * Bundles the controls that make up one route card into a single private record, so the rest of
 * the form can pass a card's panel, snapshot, labels, health tiles, toggle and edit button around
 * as one value.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using NewTek.NDI;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using JalteTec.Controls;
using JalteTec.Models;
using JalteTec.Services;

namespace JalteTec;

public partial class Form1 : Form
{
    /// <summary>
    /// Positional record, so equality compares each control reference in turn.
    /// </summary>
    private sealed record RouteCardControls(
        Panel Card,
        PictureBox SnapshotBox,
        Label SnapshotStatusLabel,
        Label NameLabel,
        Label PhoneLabel,
        Label DestinationLabel,
        Label StandardLabel,
        Label FpsLabel,
        Label BitrateLabel,
        Label CodecLabel,
        Label SourceLabel,
        Label StatusLabel,
        FlowLayoutPanel RouteHealthPanel,
        RouteHealthTile VideoHealthTile,
        RouteHealthTile AudioHealthTile,
        RouteHealthTile EncoderHealthTile,
        RouteHealthTile OutputHealthTile,
        RouteHealthTile SignalHealthTile,
        CheckBox EnableToggle,
        Button EditButton)
    {
        /// <summary>
        /// Built once at construction, in the order video, audio, encoder, output, signal.
        /// </summary>
        public RouteHealthTile[] RouteHealthTiles { get; } =
        [
            VideoHealthTile,
            AudioHealthTile,
            EncoderHealthTile,
            OutputHealthTile,
            SignalHealthTile
        ];
    }
}
