<?xml version="1.0" encoding="utf-8"?>
<!-- Turns an OSC instruction (root Parameters) into a DCML v1 instruction. A statement without
     outputs gets one Word document for download, named after its Filename or its template. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>
  <xsl:strip-space elements="*"/>

  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="/Parameters">
    <DCML Version="1">
      <Instruction>
        <xsl:apply-templates select="CreateDocument|EditDocument"/>
      </Instruction>
    </DCML>
  </xsl:template>

  <xsl:template match="CreateDocument|EditDocument">
    <xsl:copy>
      <xsl:apply-templates select="@*[local-name() != 'LCID']|node()"/>
      <xsl:if test="@LCID">
        <Language><xsl:value-of select="@LCID"/></Language>
      </xsl:if>
      <xsl:if test="not(Outputs)">
        <Outputs>
          <Output>
            <Targets>
              <Target>
                <FileName>
                  <xsl:choose>
                    <xsl:when test="Filename"><xsl:value-of select="Filename"/></xsl:when>
                    <xsl:when test="TemplateID"><xsl:value-of select="concat(TemplateID, '.docx')"/></xsl:when>
                    <xsl:otherwise>Document.docx</xsl:otherwise>
                  </xsl:choose>
                </FileName>
                <Delivery>
                  <Download/>
                </Delivery>
              </Target>
            </Targets>
          </Output>
        </Outputs>
      </xsl:if>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="TemplateID">
    <TemplateId><xsl:value-of select="."/></TemplateId>
  </xsl:template>

  <xsl:template match="DocumentID">
    <DocumentId><xsl:value-of select="."/></DocumentId>
  </xsl:template>

  <!-- Read by OSC clients only; the file name goes into the output above. -->
  <xsl:template match="ShowDocumentWizard|Filename"/>
</xsl:stylesheet>
