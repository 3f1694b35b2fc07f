// モデルの名前空間
// CProfilerがusingで名指ししている。
// モデルのクラス(CModel, CModelManager)はグローバルにあり、ここから使うものはないので、名前空間だけを置く。
namespace Model {
}
