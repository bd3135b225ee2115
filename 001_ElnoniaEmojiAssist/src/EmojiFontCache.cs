using System;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif


namespace Elnonia.EmojiAssist
{
    [ExecuteInEditMode]
    public class EmojiFontCache : MonoBehaviour
    {
        static EmojiFontCache _instance = null;

        [SerializeField, HideInInspector]
        bool verbose = false;

        [SerializeField]
        RenderTexture renderTexture;

        [SerializeField, HideInInspector]
        List<Texture2D> textureImages = new List<Texture2D>();

        [SerializeField, HideInInspector]
        List<string> textureKeys = new List<string>();

        [SerializeField, HideInInspector]
        List<Vector4> textureUVs = new List<Vector4>();
        
        // Density of emojis in the cached font. 8 per row/col is 64 tiles. Tiles must be perfectly square.
        const float resolution = 8f;

        [SerializeField, HideInInspector]
        float vpWidth = 0, vpHeight = 0;

        bool doRebuild = false;

        // Set when renderTexture comes from RenderTexture.GetTemporary, so OnDestroy gives it back.
        bool temporaryTexture = false;

        int cnt = 0;

        Vector2 renderTextureDimensions {
            get {
                if (renderTexture != null)
                    return new Vector2(renderTexture.width, renderTexture.height);
                return new Vector2(512f, 512f);
            }
        }

        public static void QueueRebuild()
        {
            Instance.doRebuild = true;
        }

        [SerializeField]
        Shader emojiFontShader;

        [SerializeField]
        public Material fontMat;

        public static Material Material {
            get { return Instance.fontMat; }
        }
        
        public static EmojiFontCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<EmojiFontCache>();
                    if (_instance == null)
                    {
                        GameObject go = new GameObject("EmojiFontCache");
                        _instance = go.AddComponent<EmojiFontCache>();

                        // DontDestroyOnLoad is only allowed in play mode, as in Awake.
                        if (Application.isPlaying)
                        {
                            DontDestroyOnLoad(_instance);
                        }
                    }
                }
                return _instance;
            }
        }

        [SerializeField, HideInInspector]
        bool dirty = true;
        [SerializeField, HideInInspector]
        Vector2 offset = Vector2.zero;

        // size of current rect being rendered
        [SerializeField, HideInInspector]
        float drawWidth = 1f, drawHeight = 1f;


        void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Debug.LogError("Cannot have more than one EmojiFontCache instance.");
                DestroyImmediate(gameObject);
                return;
            }
            _instance = this;

            if (renderTexture == null)
            {
                renderTexture = RenderTexture.GetTemporary((int) renderTextureDimensions.x, (int) renderTextureDimensions.y, 16);
                temporaryTexture = true;
            }

            dirty = true;

            if (fontMat == null)
            {
                // A cache made by Instance has no shader set in the inspector; it takes the UI shader.
                fontMat = new Material(emojiFontShader != null ? emojiFontShader : Shader.Find("UI/Default"));
            }

            fontMat.SetTexture("_EmojiTex", renderTexture);

            
            if (Application.isPlaying)
            {
                DontDestroyOnLoad(_instance);
            }

            textureImages.Clear();
            textureKeys.Clear();
            textureUVs.Clear();

        }
        
        public void SetNeedsEmoji(string codePoint, Texture2D texture)
        {
            if (!textureKeys.Contains(codePoint))
            {
                // A full atlas (resolution x resolution tiles) starts over, so no tile falls
                // outside the render texture.
                if (textureKeys.Count >= resolution * resolution)
                {
                    Clear();
                }
                dirty = true;
                textureKeys.Add(codePoint);
                textureImages.Add(texture);
                textureUVs.Add(new Vector4(0, 0, 1, 1));
                UpdateUVs();   
            }
            else
            {
                int idx = textureKeys.IndexOf(codePoint);
                textureImages[idx] = texture;
                UpdateUVs();   
            }
        }


        public static Vector4 GetUVs(string codePoint,Texture2D emoji_tex)
        {
            return Instance._GetUVs(codePoint, emoji_tex);
        }

        public Vector4 _GetUVs(string codePoint,Texture2D emoji_tex)
        {
            gameObject.SetActive(true);
            enabled = true;

            if (!textureKeys.Contains(codePoint))
            {
                // A full atlas (resolution x resolution tiles) starts over, so no tile falls
                // outside the render texture.
                if (textureKeys.Count >= resolution * resolution)
                {
                    Clear();
                }
                dirty = true;
                textureKeys.Add(codePoint);
                textureImages.Add(emoji_tex);
                textureUVs.Add(new Vector4(0, 0, 1, 1));
                UpdateUVs();
                return textureUVs[textureUVs.Count - 1];
            }
            else
            {
                int idx = textureKeys.IndexOf(codePoint);
                if (textureImages[idx] != emoji_tex)
                {
                    textureImages[idx] = emoji_tex;
                    textureUVs[idx] = new Vector4(0, 0, 1, 1);
                    UpdateUVs();
                }
                return textureUVs[idx];   
            }
        }

        public static void Clear()
        {
            Instance.textureImages.Clear();
            Instance.textureKeys.Clear();
            Instance.textureUVs.Clear();
        }

        public static void SetDirty()
        {
            Instance.dirty = true;
        }

        public static void Rebuild()
        {
            Instance.dirty = true;
            Instance.Render();
            Instance.enabled = false;
            Instance.enabled = true;
            Instance.dirty = true;
        }

        public Texture Texture
        {
            get
            {
                return renderTexture;
            }
        }

        void Update()
        {
            if (Application.isEditor && !Application.isPlaying)
            {
                if ((cnt++ % 30) == 0)
                {
                    doRebuild = true;
                }
            }

            if (doRebuild)
            {
                doRebuild = false;
                Rebuild();
            }

            if (dirty)
            {
                enabled = false;
                enabled = true;
                CheckRender();
            }
        }

        void OnPostRender()
        {
            if (dirty)
            {
                CheckRender();
            }
        }

        void OnEnable()
        {
            Render();
            dirty = true;
        }

        void OnDestroy()
        {
            if (temporaryTexture)
            {
                RenderTexture.ReleaseTemporary(renderTexture);
            }
        }

        void CheckRender()
        {
            if (dirty)
            {
                Render();
            }
        }

        void Render()
        {
            dirty = false;

            var prevRT = RenderTexture.active;
            if (renderTexture == null)
            {
                renderTexture = RenderTexture.GetTemporary((int) renderTextureDimensions.x, (int) renderTextureDimensions.y, 16);
                temporaryTexture = true;
            }

            RenderTexture.active = renderTexture;

            // Initialize the target render texture (alpha = 0, any given color can be used as the rest)
            GL.Clear(true, true, Color.clear);

            // Setup an orthographic projection in pixel coordinates
            // With origin in the upper-left corner (like Unity's UI system)
            GL.PushMatrix();
            vpWidth = renderTextureDimensions.x;
            vpHeight = renderTextureDimensions.y;
            GL.LoadPixelMatrix(0, vpWidth, vpHeight, 0);

            float curMaxH = 0;
            float curX = 0;
            float curY = 0;

            foreach (var tex in textureImages)
            {
                drawWidth = renderTextureDimensions.x / resolution;
                drawHeight = renderTextureDimensions.y / resolution;
                if (curX + drawWidth > renderTextureDimensions.x)
                {
                    curX = 0;
                    curY += curMaxH;
                    curMaxH = 0;
                }
                if (curMaxH < drawHeight)
                    curMaxH = drawHeight;

                if (tex != null)
                {
                    Graphics.DrawTexture(new Rect(curX, curY, drawWidth, drawHeight), tex);    
                }

                curX += drawWidth;
            }
            
            GL.PopMatrix();

            GL.End();
            RenderTexture.active = prevRT;
        }

        void UpdateUVs()
        {
            float curX = 0;
            int idx = 0;
            float curYRow = 0;
            float curXCol = 0;
            foreach (var tex in textureImages)
            {
                drawWidth = renderTextureDimensions.x / resolution;
                drawHeight = renderTextureDimensions.y / resolution;
                if (curX + drawWidth > renderTextureDimensions.x)
                {
                    curX = 0;
                    curXCol = 0;
                    curYRow += 1f;
                }
                
                float uvTileWidth = drawWidth / vpWidth;
                float uvTileHeight = drawHeight / vpHeight;
                Vector4 uvBounds = new Vector4(uvTileWidth * curXCol, uvTileHeight * curYRow, (uvTileWidth * curXCol) + uvTileWidth, (uvTileHeight * curYRow) + uvTileHeight);

                textureUVs[idx] = uvBounds;

                curX += drawWidth;
                idx++;
                curXCol += 1f;
            }
        }

    }

}
