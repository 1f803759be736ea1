// The start: does the Unity player's part for the stage scene, and no more. It reads the WAV files
// into AudioClips, builds the scene in code with every script of src/ and its Inspector fields, and
// runs the player loop at 60 frames per second of game time until every track has played once,
// printing one line per second. Redirected standard input holds click lines
// `<seconds> <GameObject name> <method> [argument]`, sent with GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Returns 1 for a missing argument or an unreadable WAV file, and 0 once every track has been
    /// heard to its end; there is no other way out of the frame loop.
    /// </summary>
    static int Main(string[] args)
    {
        // Fixes the culture so float.Parse of click times and the formatted status numbers use a
        // dot as the decimal separator whatever the system locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- track1.wav [track2.wav ...]");
            return 1;
        }
        AudioClip[] tracks;
        try
        {
            // The first file that fails stops the run; a missing file raises
            // FileNotFoundException, which is an IOException and so is caught here too.
            tracks = args.Select(ReadWav).ToArray();
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
        // Each line splits into at most four fields, so an argument may contain spaces; blank
        // lines and lines with fewer than three fields are dropped.
        List<string[]> clicks = Console.IsInputRedirected
            ? Console.In.ReadToEnd().Split('\n').Select(line => line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)).Where(click => click.Length >= 3).ToList()
            : new List<string[]>();

        // One colour per light row, taken as colours[row - 1], and the same array is the colour
        // generator's list.
        Color[] colours = { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f), new Color(1f, 0f, 1f) };
        AudioSampler sampler = new GameObject("AudioSampler").AddComponent<AudioSampler>();
        sampler.useBuffer = true;
        // The AudioSource on the sampler's GameObject; the frame loop watches its clip to see when
        // a track changes and how long it has played.
        AudioSource music = sampler.GetComponent<AudioSource>();
        GameObject audio = new GameObject("AudioManager");
        AudioSource ui = audio.AddComponent<AudioSource>();
        // Set looks fields up by exact name through reflection, so these strings must match the
        // scripts' field spellings; an unknown name makes GetField return null and SetValue throw.
        audio.AddComponent<AudioManager>().Set("bgAudioSource", music).Set("seconderyAudioSource", ui).Set("bgMusics", tracks)
            .Set("buttonClickSound", Beep("click", 1000f)).Set("slushSound", Beep("slush", 300f))
            .Set("playerSelectionSounds", Beeps("selection", 600f)).Set("playerActionSounds", Beeps("action", 900f));
        new GameObject("ionActionSoudsController").AddComponent<ionActionSoudsController>();
        new GameObject("RandomColorGenrator").AddComponent<RandomColorGenrator>().Set("colorsList", colours);
        // Eight cubes with band numbers 0 to 7, each reading the buffered band value.
        for (int band = 0; band < 8; band++)
        {
            CuberDance cube = new GameObject("Cube " + band).AddComponent<CuberDance>();
            cube.useBandNo = band;
            cube.sizeRequlator = 2f;
            cube.useBufferValue = true;
        }
        // Set returns the component, so the Camera is read from the same GameObject afterwards for
        // the status line's fov.
        Camera camera = new GameObject("DancingCamera").AddComponent<DancingCamera>().Set("beatFreq", 2).Set("beatValue", 0.5f)
            .Set("scaleRegulater", 0.5f).Set("minFiledOfView", 50f).Set("maxFiledOfView", 70f).GetComponent<Camera>();
        GameObject circle = new GameObject("DancingCircule");
        // The circle scales its own transform, since dancingRingObject is the circle's transform.
        circle.AddComponent<DancingCircule>().Set("dancingRingObject", circle.transform).Set("spriteRenderer", circle.AddComponent<SpriteRenderer>())
            .Set("useBand", true).Set("scaleMultiplier", 2f).Set("freqOrBandNumber", 4);
        // A template for the spawned rings; the status line counts the spawned copies as children
        // of DancingRings, not this object.
        GameObject ring = new GameObject("Ring");
        ring.AddComponent<SpriteRenderer>();
        ring.AddComponent<DestroyGenratedRing>();
        Transform rings = new GameObject("DancingRings").AddComponent<DancingRings>().Set("ringObject", ring).Set("useBands", true)
            .Set("bandNumber", 2).Set("bandBeatValue", 0.5f).transform;
        GameObject haloObject = new GameObject("Halo");
        Light halo = haloObject.AddComponent<Light>();
        haloObject.AddComponent<MusicEffectOnSpawner>().Set("beatFreq", 4);
        MeshRenderer stage = new GameObject("Stage").AddComponent<MeshRenderer>();
        StageBeatBlinking blinking = new GameObject("StageBeatBlinking").AddComponent<StageBeatBlinking>().Set("stageRender", stage)
            .Set("UseAudioBands", true).Set("stageBeatFreq", 4).Set("stageBeatValue", 0.5f);
        // Both materials are named so the status line can show which one is on the stage; an
        // unassigned renderer creates an unnamed material on read and prints "-".
        blinking.stageBeatColor = new Material { name = "beat" };
        blinking.stageNonBeatColor = new Material { name = "calm" };
        MeshRenderer[] bars = Enumerable.Range(0, 16).Select(i => new GameObject("Bar " + i).AddComponent<MeshRenderer>()).ToArray();
        new GameObject("StageDancingBars").AddComponent<StageDancingBars>().Set("barsRenerers", bars).Set("scaleMultiplier", 2f).Set("useBuffer", true);
        SpriteRenderer[][] rows = new SpriteRenderer[4][];
        StageLight_AudioControlled lights = new GameObject("StageLights").AddComponent<StageLight_AudioControlled>()
            .Set("UseAudioBands", true).Set("minLightOpacity", 0.2f).Set("maxLightOpacity", 1f);
        // Field names are numbered from 1, so row 1 fills stageLightList1 and uses band 1; only
        // row 4's beat-value field is spelled with a lower-case "beat", hence the special case.
        for (int row = 1; row <= 4; row++)
        {
            rows[row - 1] = Enumerable.Range(0, 3).Select(i => new GameObject("Light " + row + "." + i).AddComponent<SpriteRenderer>()).ToArray();
            lights.Set("stageLightList" + row, rows[row - 1]).Set("freqBandForLine" + row, row).Set("band" + row + "Color", colours[row - 1])
                .Set((row == 4 ? "bandbeat" : "bandBeat") + "ValueLightList" + row, 0.5f);
        }
        ParticleSystem[] nodes = Particles("Node"), red = Particles("Red"), blue = Particles("Blue");
        new GameObject("BeatMusicNodeParticels").AddComponent<BeatMusicNodeParticels>().Set("nodeParticle1", nodes[0]).Set("nodeParticle2", nodes[1])
            .Set("beatFreq", 2).Set("scaleMultiplier", 1f).Set("beatValue", 0.5f);
        new GameObject("BeatsSmashParticlesController").AddComponent<BeatsSmashParticlesController>()
            .Set("RedCubeDestructionParticles", red).Set("BlueCubeDestructionParticles", blue);
        material look = new GameObject("Material").AddComponent<material>();
        look.txt = new[] { new Texture { name = "wood" }, new Texture { name = "metal" } };
        look.mat = new Material();
        // The consent panel starts visible and the menu hidden; the status line reports the
        // panel's activeSelf.
        privacy consent = new GameObject("Privacy").AddComponent<privacy>();
        consent.cani = new GameObject("ConsentPanel");
        consent.dani = new GameObject("MenuPanel");
        consent.dani.SetActive(false);
        GameObject[] buttons = { Button("InterstitialButton"), Button("RewardedButton") };
        new GameObject("ActivateInteraction").AddComponent<ActivateInteraction>().adbtn = buttons;
        new GameObject("checknetwork").AddComponent<checknetwork>();

        // Distinct clips seen on the music source; a file given twice becomes two clips and counts
        // twice.
        HashSet<AudioClip> played = new HashSet<AudioClip>();
        AudioClip current = null;
        float startedAt = 0f;
        for (int frame = 1; ; frame++)
        {
            // Runs the frame first so Time.time is already this frame's time, for example 1.0 at
            // frame 60.
            PlayerLoop.Frame();
            // A click is due once its time is at most Time.time, with 0.001 s slack for float
            // frame times, so "2.5 ..." fires at frame 150; the ToList copy lets the loop remove
            // clicks from the list.
            foreach (string[] click in clicks.Where(click => float.Parse(click[0]) <= Time.time + 0.001f).ToList())
            {
                clicks.Remove(click);
                // Find skips inactive and destroyed objects, so a click aimed at the hidden
                // MenuPanel prints the not-found line.
                GameObject target = GameObject.Find(click[1]);
                if (target == null)
                {
                    Console.WriteLine("no GameObject named " + click[1]);
                }
                else
                {
                    // With no argument SendMessage calls parameterless methods; with one it passes
                    // the trimmed string to one-parameter methods.
                    target.SendMessage(click[2], click.Length > 3 ? click[3].Trim() : null);
                }
            }
            // Tested before current is updated, so the end is judged on the clip already playing;
            // for a 3 s track started at 1/60 s the test first passes at frame 181.
            if (played.Count == tracks.Length && Time.time - startedAt >= current.length - 0.001f)
            {
                Console.WriteLine($"played {tracks.Length} track(s) in {Time.time:0.00} s");
                return 0;
            }
            // Both are null until a clip is assigned, so nothing counts as played before then.
            if (music.clip != current)
            {
                current = music.clip;
                startedAt = Time.time;
                played.Add(current);
            }
            // Every 60th frame, once per second of game time.
            if (frame % 60 == 0)
            {
                Console.WriteLine($"t={Time.time:0}s track={music.clip.name} bands={string.Join(",", sampler._freqBands.Select(b => b.ToString("0.00")))}"
                    + $" fov={camera.fieldOfView:0.0} halo={halo.range:0.00} rings={rings.childCount} stage={stage.material.name ?? "-"}"
                    + $" lights={string.Join(",", rows.Select(row => row[0].color.a.ToString("0.0")))} bar={bars[2].transform.localScale.z:0.00}"
                    + $" particles={nodes.Concat(red).Concat(blue).Count(particles => particles.isPlaying)} consent={(consent.cani.activeSelf ? "shown" : "hidden")}"
                    + $" ui={(ui.isPlaying ? ui.clip.name : "-")} adbuttons={Overlay(buttons[0])}/{Overlay(buttons[1])}");
            }
        }
    }

    /// <summary>
    /// A 16-bit PCM WAV file, mono or stereo mixed to mono.
    /// </summary>
    static AudioClip ReadWav(string path)
    {
        // A missing file throws FileNotFoundException before any bytes are read.
        byte[] bytes = File.Exists(path) ? File.ReadAllBytes(path) : throw new FileNotFoundException(path + ": no such file");
        // Without the RIFF and WAVE tags the chunk loop never runs and the method throws.
        bool wave = bytes.Length >= 12 && Encoding.ASCII.GetString(bytes, 0, 4) == "RIFF" && Encoding.ASCII.GetString(bytes, 8, 4) == "WAVE";
        int channels = 0, rate = 0, bits = 0;
        // Walks the chunks; each has an 8-byte header of a four-letter id and a little-endian
        // size.
        for (int at = 12; wave && at + 8 <= bytes.Length;)
        {
            string id = Encoding.ASCII.GetString(bytes, at, 4);
            // The size is clamped to the bytes left, so a truncated data chunk reads only what
            // exists.
            int size = Math.Min(BitConverter.ToInt32(bytes, at + 4), bytes.Length - at - 8);
            // Format tag 1 is PCM; channels, sample rate and bits per sample sit at the standard
            // fmt offsets.
            if (id == "fmt " && BitConverter.ToInt16(bytes, at + 8) == 1)
            {
                channels = BitConverter.ToInt16(bytes, at + 10);
                rate = BitConverter.ToInt32(bytes, at + 12);
                bits = BitConverter.ToInt16(bytes, at + 22);
            }
            else if (id == "data" && bits == 16 && (channels == 1 || channels == 2))
            {
                // Frames are bytes divided by 2 per sample and by the channel count: 8 bytes of
                // stereo give 2 frames, and an odd trailing byte is dropped.
                float[] mono = new float[size / 2 / channels];
                for (int i = 0; i < mono.Length * channels; i++)
                {
                    // Scales each sample to -1 up to just under 1 and averages the channels: left
                    // 16384 and right -16384 give 0.25 - 0.25 = 0.
                    mono[i / channels] += BitConverter.ToInt16(bytes, at + 8 + i * 2) / 32768f / channels;
                }
                return Clip(Path.GetFileName(path), mono, rate);
            }
            // RIFF pads odd-sized chunks to an even length, so the pad byte is skipped.
            at += 8 + size + (size & 1);
        }
        // Reached when no 16-bit mono or stereo PCM fmt chunk comes before a data chunk.
        throw new InvalidDataException(path + ": not a 16-bit PCM WAV file");
    }

    static AudioClip Clip(string name, float[] samples, int rate)
    {
        AudioClip clip = AudioClip.Create(name, samples.Length, 1, rate, false);
        clip.SetData(samples, 0);
        return clip;
    }

    /// <summary>
    /// A short interface sound: 0.3 s of a sine at half scale.
    /// </summary>
    static AudioClip Beep(string name, float hz)
    {
        // 13230 samples at 44100 Hz are 0.3 s.
        return Clip(name, Enumerable.Range(0, 13230).Select(i => 0.5f * MathF.Sin(2f * MathF.PI * hz * i / 44100)).ToArray(), 44100);
    }

    static AudioClip[] Beeps(string name, float hz)
    {
        // Four clips named name1 to name4 at 1 to 4 times the pitch, e.g. 600, 1200, 1800 and 2400
        // Hz for the selection sounds.
        return Enumerable.Range(1, 4).Select(i => Beep(name + i, hz * i)).ToArray();
    }

    static ParticleSystem[] Particles(string name)
    {
        // A 0.5 s duration makes each system stop playing half a second after Play, which the
        // status line's particle count shows.
        return Enumerable.Range(1, 2).Select(i => new GameObject(name + " particles " + i).AddComponent<ParticleSystem>())
            .Select(particles => { particles.duration = 0.5f; return particles; }).ToArray();
    }

    /// <summary>
    /// A button with its overlay as child 0.
    /// </summary>
    static GameObject Button(string name)
    {
        GameObject button = new GameObject(name);
        // Parented right after creation, so the overlay is child 0, which Overlay reads.
        new GameObject(name + "Overlay").transform.parent = button.transform;
        return button;
    }

    static string Overlay(GameObject button)
    {
        // Reports "grey" while the overlay is active and "live" once it is hidden.
        return button.transform.GetChild(0).gameObject.activeSelf ? "grey" : "live";
    }
}
